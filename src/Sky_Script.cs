/*
 * Builds a tiled sky and spawns stars on random tiles. The sky's brightness follows the camera's
 * orthographic size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Sky_Script : MonoBehaviour
{

    public GameObject star;
    public GameObject sky;

    public Color color;

    public List<GameObject> sky_parts;

    void Start()
    {
        color = new Color(1, 1, 1);
        // x runs from -114 to 102 in steps of 24, giving 10 columns. y runs from -36 to 36 in
        // steps of 12, giving 7 rows, so there are 70 tiles.
        for(int x = -114; x < 114; x+=24)
        {
            for(int y = -36; y < 48; y+=12)
            {
                GameObject created = Instantiate(sky);
                created.GetComponent<SpriteRenderer>().color = color;

                created.transform.position = new Vector3(x,y,0);
                created.transform.parent = gameObject.transform;
                sky_parts.Add(created);
                
                // Random.Range(1, 100) returns 1 to 99, so 49 of 99 tiles are mirrored
                // horizontally.
                if(Random.Range(1, 100) < 50)
                {
                    created.transform.localScale = new Vector3(-2, 2, 1);
                }
                else
                {
                    created.transform.localScale = new Vector3(2, 2, 1);
                }
            }
        }

        Invoke("ChangeColor", 0.01f);
    }

    void Update()
    {
        // There is a 10% chance each frame of spawning a star at a random tile position.
        if(Random.Range(0, 100) < 10)
        {
            int start_rand = Random.Range(0, sky_parts.Count);

            GameObject created = Instantiate(star);
            created.transform.position = sky_parts[start_rand].transform.position;
            created.transform.parent = gameObject.transform;
        }
    }

    public void ChangeColor()
    {
        for(int i = 0; i != sky_parts.Count; i++)
        {
            // Brightness drops as the camera zooms out. A size of 4 gives 1.0 and a size of 20
            // gives 0.6.
            float variation = 1.1f - (Camera.main.orthographicSize/40);
            sky_parts[i].GetComponent<SpriteRenderer>().color = new Color(variation, variation, variation);
        }
    }
}
