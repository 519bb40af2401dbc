/*
 * Moves anything that collides with the sea 1000 units along x, out of the play area.
 */
using UnityEngine;

public class Sea_Script : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D other)
    {
        other.gameObject.transform.position += new Vector3(1000, 0, 0);
    }
}
