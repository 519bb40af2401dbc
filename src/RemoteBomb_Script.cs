/*
 * Bomb that leaves a smoke trail and sticks where it first touches something. It stays in place
 * until the "System" object's Weaponary_Script flag tells all remote bombs to explode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RemoteBomb_Script : MonoBehaviour
{
    public GameObject explosion;
    public GameObject smoke;
    bool hit = false;

    void Start()
    {
        InvokeRepeating("SmokeTrail", 0f, 0.03f);
    }

    void SmokeTrail()
    {
        GameObject trail = Instantiate(smoke);
        trail.transform.position = transform.position;
        trail.transform.localScale = new Vector3(0.2f, 0.2f,0);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Touching or leaving contact zeroes velocity and locks rotation. The hit flag then keeps
        // velocity at zero in Update, which holds the bomb where it landed.
        GetComponent<Rigidbody2D>().velocity *= 0;
        GetComponent<Rigidbody2D>().freezeRotation = true;
        hit = true;
    }

    void OnCollisionExit2D(Collision2D other)
    {
        GetComponent<Rigidbody2D>().velocity *= 0;
        GetComponent<Rigidbody2D>().freezeRotation = true;
        hit = true;
    }

    void Update()
    {
        if(hit)
        {
            GetComponent<Rigidbody2D>().velocity *= 0;
        }

        // Every remote bomb polls the same flag each frame, so all of them explode once it turns
        // true.
        if(GameObject.Find("System").GetComponent<Weaponary_Script>().explodeRemoteBombs == true)
        {
            Explode();
        }
    }

    public void Explode()
    {
        GameObject expl = Instantiate(explosion);
        expl.transform.position = transform.position;
        expl.GetComponent<Explosion_Script>().magnitude = 500;

        //PLAY BOMB SOUND
        GameObject.Find("Bomb_Sound").GetComponent<Sound_Script>().PlaySound();

        Destroy(gameObject);
    }
}
