/*
 * Bomb that stops on spawn and plays a falling sound. On a collision it explodes at magnitude
 * 25000 with the bomb sound. A collision within 0.02 s of spawning only removes it. Any
 * destruction stops the falling sound.
 */
using UnityEngine;

public class Nuke_Script : MonoBehaviour {
	public GameObject explosion;
	float time;

	void Start () {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
		GameObject.Find ("BombFalling_Sound").GetComponent<Sound_Script> ().PlaySound ();
		time = Time.time;
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (Mathf.Abs (time - Time.time) < 0.02f) {
			Destroy (gameObject);
		} else {
			// The explosion takes this bomb's position before the bomb is destroyed.
			GameObject clone = Instantiate (explosion);
			clone.transform.position = transform.position;
			clone.GetComponent<Explosion_Script> ().magnitude = 25000f;
			GameObject.Find ("Bomb_Sound").GetComponent<Sound_Script> ().PlaySound ();
			Destroy (gameObject);
		}
	}

	void OnDestroy () {
		GameObject.Find ("BombFalling_Sound").GetComponent<Sound_Script> ().StopSound ();
	}
}
