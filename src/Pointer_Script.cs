/*
 * Turns a dial needle each frame to an angle of 8000 times the global height divided by the
 * minimum height, both read from Effect_Script on Effects.
 */
using UnityEngine;

public class Pointer_Script : MonoBehaviour {

	float rotation;

	void Start () {
		rotation = 270f;
	}
	
	void Update () {
		float height = GameObject.Find("Effects").GetComponent<Effect_Script>().getGlobalHeight();
		float minimum = GameObject.Find("Effects").GetComponent<Effect_Script>().getMinimumHeight();
		// The tiny offset keeps the division defined when the minimum height is zero.
		minimum += 0.00001f;

		// Rotate is relative, so this applies only the change from last frame's angle; the first
		// frame starts from 270.
		transform.Rotate(new Vector3(0,0,-(rotation - (height / minimum)*8000)));

		rotation = height / minimum * 8000f;
	}
}
