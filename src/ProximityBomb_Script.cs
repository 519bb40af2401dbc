/*
 * Bomb that leaves a smoke trail and explodes with magnitude 500 on its first collision. It plays
 * the bomb sound and removes itself when it explodes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProximityBomb_Script : MonoBehaviour
{
    public GameObject explosion;
    public GameObject smoke;
    private float time;
    
    void Start()
    {
        // Spawns a small smoke puff every 0.03 seconds for as long as the bomb exists.
        InvokeRepeating("SmokeTrail", 0f, 0.03f);
        time = Time.time;
    }

    void SmokeTrail()
    {
        GameObject trail = Instantiate(smoke);
        trail.transform.position = transform.position;
        trail.transform.localScale = new Vector3(0.2f, 0.2f,0);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // A collision within 0.02 seconds of Start removes the bomb silently, with no explosion.
        if(Mathf.Abs(time - Time.time) < 0.02f)
        {
            Destroy(gameObject);
            return;
        }
        GameObject expl = Instantiate(explosion);
        expl.transform.position = transform.position;
        expl.GetComponent<Explosion_Script>().magnitude = 500;

        //PLAY BOMB SOUND
        GameObject.Find("Bomb_Sound").GetComponent<Sound_Script>().PlaySound();

        Destroy(gameObject);
    }
}
