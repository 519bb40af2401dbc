/*
 * Short-lived blast that shakes the camera, pushes with three times its magnitude and scales
 * itself by magnitude/1000. The force is removed after 0.1 s. The sprite grows and fades, and the
 * object is destroyed at 0.5 s.
 */
using UnityEngine;

public class Explosion_Script : MonoBehaviour {
	float time;
	public float magnitude;
	void Start () {
		if (GameObject.Find ("Main Camera") != null) {
			GameObject.Find ("Main Camera").GetComponent<Camera_Script> ().ShakeCamera ();
		}
		// Magnitude is read here, so callers set it right after Instantiate, before Start runs.
		GetComponent<PointEffector2D> ().forceMagnitude = magnitude * 3f;
		Invoke ("Destroy", 0.5f);
		Invoke ("DestroyExplosion", 0.1f);
		transform.localScale *= magnitude / 1000f;
	}

	void Update () {
		time += Time.deltaTime;
		transform.localScale += new Vector3 (1f, 1f, 1f) * Time.deltaTime;
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f - time * 2f);
	}

	void DestroyExplosion () {
		Destroy (gameObject.GetComponent<PointEffector2D> ());
	}

	void Destroy () {
		Destroy (gameObject);
	}
}
