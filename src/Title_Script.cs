/*
 * Plays its sound on the first 2D collision only, and the hit latch ignores later ones.
 */
using UnityEngine;

public class Title_Script : MonoBehaviour {

	bool hit;

	void OnCollisionEnter2D (Collision2D other) {


		if (!hit) {
			GetComponent<AudioSource> ().Play ();
		}

		hit = true;


	}
}
