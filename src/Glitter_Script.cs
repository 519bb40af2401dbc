/*
 * Confetti spawned at a random screen point between pixel rows 880 and 1079. It falls two units
 * per second while swaying on a sine and destroys itself after ten seconds.
 */
using UnityEngine;

public class Glitter_Script : MonoBehaviour {
	float time;
	float sin_shift;
	void Start () {
		time = Time.time;
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range (0, 1920), Random.Range (880, 1080), 100f));
		// A random phase keeps pieces from swaying in step.
		sin_shift = Random.Range (0, 10000);
	}

	void Update () {
		transform.position += new Vector3 (Mathf.Sin (sin_shift + Time.time * 8f) * 0.01f, -Time.deltaTime * 2f, 0f);
		if (Time.time - time > 10f) {
			Destroy (gameObject);
		}
	}
}
