/*
 * A short-lived debris particle: shrunk to a tenth on start, it drifts and spins at random rates,
 * fades, and destroys itself after half a second.
 */
using UnityEngine;

public class Particle_Script : MonoBehaviour {

	public Sprite sprite;
	public GameObject clone;
	public float aim;

	Vector3 movement;
	float time;
	float rotation;

	void Start () {

		transform.localScale *= 0.1f;

		// Integer Random.Range excludes the maximum, so each axis gets -4 to 3 units per second.
		movement = new Vector3 (Random.Range (-4, 4), Random.Range (-4, 4));
		rotation = Random.Range (-40, 40);
	}

	void Update () {
		time += Time.deltaTime;

		transform.position += movement * Time.deltaTime;
		transform.Rotate (new Vector3 (0, 0, rotation * Time.deltaTime));
		
		// Alpha drops by 2 per second, so an opaque sprite is invisible at 0.5 s, which is when it
		// is destroyed.
		GetComponent<SpriteRenderer> ().color -= new Color(0,0,0,2 * Time.deltaTime);

		if (time > 0.5f) {
			Destroy (gameObject);
		}
	}
}
