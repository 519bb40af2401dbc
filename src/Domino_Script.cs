/*
 * Builds a row of 50 rocks every three units from x -50 to 97 at y -2.
 */
using UnityEngine;

public class Domino_Script : MonoBehaviour {
	public GameObject rock;
	void Start () {
		for (float i = -50; i < 100; i += 3f) {
			Build.CreateObject (rock, new Vector2 (i, -2f));
		}
	}
	void Update () {
		
	}
}
