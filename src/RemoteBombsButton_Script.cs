/*
 * Shows one sprite while any object named "RemoteBomb(Clone)" exists and the other sprite
 * otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RemoteBombsButton_Script : MonoBehaviour
{

    public Sprite sprite;
    public Sprite sprite_null;

    void Update()
    {
        if(GameObject.Find("RemoteBomb(Clone)") != null)
        {
            GetComponent<SpriteRenderer>().sprite = sprite;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = sprite_null;
        }
    }
}
