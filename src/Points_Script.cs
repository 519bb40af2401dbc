/*
 * Draws a dotted arc of line segments along a circle of radius 250 whose top sits at the given
 * height, replacing any arc drawn before. The prefab and list are static, so CreateCircle needs no
 * instance, but Start must have run first to fill them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Points_Script : MonoBehaviour {

	public GameObject line;

	public static GameObject _line;

	static List<GameObject> lines;

	void Start () {
		_line = line;

		lines = new List<GameObject>();
	}

	static void DestroyCircles () {
		foreach (GameObject lineObject in lines) {
			Destroy (lineObject.gameObject);
		}
		lines.Clear ();
	}

	public static void CreateCircle (float height) {
		DestroyCircles ();

		// x runs from -100 to 96 in steps of 4, giving 50 segments.
		for (int x = -100; x<100; x+=4) {
			CreateLine (x, height);
		}
	}

	static void CreateLine (float x, float height) {
		GameObject lineObject = Instantiate (_line);

		// 62500 is 250 squared; at x = 0 the point sits at height, and at x = ±100 it sits about
		// 20.9 units below.
		lineObject.transform.position = new Vector3 (x, height, 0) - new Vector3 (0, 250 - Mathf.Sqrt (62500 - Mathf.Pow (x, 2)), 0);
		// Each segment is turned by the angle Useful.GetAngle returns for (0, -250) and its
		// position.
		lineObject.transform.Rotate (new Vector3 (0, 0, Useful.GetAngle (new Vector2 (0, -250), lineObject.transform.position)));

		lines.Add (lineObject);
	}
}
