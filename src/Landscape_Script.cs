/*
 * Seeds the random generator from the clock and scatters trees, clouds and grass at random spacing
 * along x. PlaceObject lowers each onto a circle of the given radius centred at (0, -radius) and
 * can rotate it to face outward from that centre.
 */
using UnityEngine;

public class Landscape_Script : MonoBehaviour {
	public GameObject tree;
	public GameObject cloud;
	public GameObject bus;
	public GameObject grass;

	public void Start () {
		Random.InitState (System.DateTime.Now.Millisecond);
		for (float i = -46f; i < 150f; i += Random.Range (25, 50)) {
			PlaceObject (tree, new Vector2 (i, -0.5f), 250f, true);
		}
		for (float i = -150f; i < 150f; i += Random.Range (30, 100)) {
			PlaceObject (cloud, new Vector2 (i, 9.6f), 260, false);
		}
		for (float i = -46f; i < 150f; i += Random.Range (0, 10)) {
			PlaceObject (grass, new Vector2 (i, -3.5f), 250f, true);
		}
	}
	void PlaceObject (GameObject obj, Vector2 pos, float distance, bool rotate) {
		GameObject clone = Instantiate (obj);
		// The drop is radius minus the circle height at x: with radius 250 and x 150, sqrt(62500 -
		// 22500) = 200, so the object sinks 50.
		clone.transform.position = pos - new Vector2 (0f, distance - Mathf.Sqrt (Mathf.Pow (distance, 2f) - Mathf.Pow (pos.x, 2f)));
		if (rotate) {
			clone.transform.Rotate (new Vector3 (0f, 0f, Useful.GetAngle (new Vector2 (0f, -distance), clone.transform.position)));
		}
	}
}
