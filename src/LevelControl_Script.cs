/*
 * Turns horizontal mouse drags into world-space x deltas and broadcasts them through the static
 * move event, which level items subscribe to. AccessMove sends any given shift the same way.
 */
using UnityEngine;

public class LevelControl_Script : MonoBehaviour {
	public delegate void Move(float x);
	public static event Move move;

	Vector3 pos;
	public void AccessMove (float x) {
		move (x);
	}
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		if (Input.GetMouseButton (0)) {
			move (Camera.main.ScreenToWorldPoint (Input.mousePosition).x - pos.x);
			// Resetting pos makes each frame send only that frame's delta.
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
	}
}
