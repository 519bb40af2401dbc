/*
 * Logs on start, and on a left click over its collider logs again and schedules
 * DeactivateSpeechBubble two seconds later.
 */
using UnityEngine;

public class Gift_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print ("Start");
	}

	void OnMouseOver () {
		if (Input.GetMouseButtonDown (0)) {
			print ("TEsT");
			Invoke ("DeactivateSpeechBubble", 2f);
		}
	}

	void DeactivateSpeechBubble () {
	}
}
