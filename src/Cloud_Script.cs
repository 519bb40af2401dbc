/*
 * Moves a cloud right at one unit per second along a circle of radius 270 centred at (0, -250),
 * wrapping from x 100 back to -100.
 */
using UnityEngine;

public class Cloud_Script : MonoBehaviour {
	void Update () {
		transform.position += new Vector3 (Time.deltaTime, 0f, 0f);
		transform.position = new Vector2 (transform.position.x, 20) - new Vector2 (0f, 270 - Mathf.Sqrt (270 * 270 - transform.position.x * transform.position.x));
		if (transform.position.x > 100f) {
			transform.position += new Vector3 (-200f, 0f, 0f);
		}
	}
}
