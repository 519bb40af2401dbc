/*
 * Spins the object clockwise at 2 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Sun_Script : MonoBehaviour {

	void Update () {
		transform.Rotate (new Vector3 (0, 0, Time.deltaTime * -2));
	}
}
