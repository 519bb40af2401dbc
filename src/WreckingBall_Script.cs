/*
 * Moves the object to Useful.AdaptMousePosition every frame.
 */
using UnityEngine;

public class WreckingBall_Script : MonoBehaviour {

	void Start () {

	}

	void Update () {
		gameObject.transform.position = Useful.AdaptMousePosition();
	}
}
