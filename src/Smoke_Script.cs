/*
 * Shrinks a smoke puff by 10% each frame and destroys it after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Smoke_Script : MonoBehaviour
{
    void Start()
    {
        Invoke("Destroy", 1f);
    }
    void Update()
    {
        // Because the shrink is applied per frame, the final size depends on the frame rate.
        transform.localScale *= 0.9f;
    }
    void Destroy()
    {
        Destroy(gameObject);
    }
}
