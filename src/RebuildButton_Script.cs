/*
 * Pulses the button's scale between 2.5 and 3.5 while an Achievement clone exists, otherwise
 * holding it at 3.
 */
using UnityEngine;

public class RebuildButton_Script : MonoBehaviour {

	float time;

	void Update () {
		// Doubling the clock makes one pulse last π seconds, about 3.14.
		time += Time.deltaTime * 2;

		if (GameObject.Find ("Achievement(Clone)") != null) {
			GetComponent<RectTransform> ().localScale = new Vector3 (3 + Mathf.Sin (time)*0.5f, 3 + Mathf.Sin (time)*0.5f, 0);
		} else {
			GetComponent<RectTransform> ().localScale = new Vector3 (3, 3, 0);
		}
	}
}
