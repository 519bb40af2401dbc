/*
 * Timed bomb that spawns a smoke clone every 0.03 seconds and, two seconds after starting, spawns
 * an explosion of magnitude 1000 where it is, plays the bomb sound and destroys itself.
 */
using UnityEngine;

public class Bomb_Script : MonoBehaviour {

    public GameObject explosion;
    public GameObject smoke;
	// Use this for initialization
	void Start () {
        Invoke("Explode", 2);
        InvokeRepeating("SmokeTrail", 0f, 0.03f);
	}
	
    void SmokeTrail()
    {
        GameObject trail = Instantiate(smoke);
        trail.transform.position = transform.position;
        trail.transform.localScale = new Vector3(0.2f, 0.2f, 0f);
    }

	void Explode () {
        GameObject bang = Instantiate(explosion);
        bang.transform.position = transform.position;
        bang.GetComponent<Explosion_Script>().magnitude = 1000;

        GameObject.Find("Bomb_Sound").GetComponent<Sound_Script>().PlaySound();

        // Destroying the object also ends the repeating smoke invoke.
        Destroy(gameObject);
	}
}
