/*
 * Ignores its spawn point, restarting at (110, 30) and flying left at 40 units per second.
 */
using UnityEngine;

public class Meteor_Script : MonoBehaviour {

	void Start () {
		transform.position = new Vector3 (110, 30, 0);
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (-40, 0);
	}

	void Update () {
	}
}
