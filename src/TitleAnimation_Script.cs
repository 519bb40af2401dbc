/*
 * Writes the title as one letter object per character and scatters stars above it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleAnimation_Script : MonoBehaviour
{

    public GameObject letter;
    public GameObject star;
    
    void Start()
    {
        CreateStringInLetters("Physic Destruction World", new Vector3(-13, 10, 0));
    }

    void CreateStringInLetters(string input, Vector3 pos)
    {
        // Each character, spaces included, gets its own object named after that character and
        // placed 1.1 units to the right of the previous one.
        for(int i = 0; i != input.Length; i++)
        {
            GameObject created = Instantiate(letter);
            created.name = input[i].ToString();
            created.transform.position = pos + new Vector3(i * 1.1f, 0, 0);
        }
    }

    void Update()
    {
        // There is a 3% chance per frame of a star at an integer x from -20 to 19 and y from 0 to
        // 14.
        if(Random.Range(0, 100) < 3)
        {
            GameObject createdstar = Instantiate(star);
            createdstar.transform.position = new Vector3(Random.Range(-20, 20), Random.Range(0, 15));
        }
    }
}
