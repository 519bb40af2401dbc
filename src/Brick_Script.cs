/*
 * Schedules a call to Explode three seconds after the brick starts.
 */
using UnityEngine;

public class Brick_Script : MonoBehaviour {

    void Start()
    {
        Invoke("Explode", 3);
    }


    void Explode()
    {
    }
}
