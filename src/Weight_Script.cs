/*
 * Cancels any throw velocity when it starts, so the weight begins from rest.
 */
using UnityEngine;

public class Weight_Script : MonoBehaviour {

	void Start () {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
	}
}
