/*
 * Banner that types out its own object name one letter every 0.05 s. It slides down from 8 units
 * above its spawn point to y 2.5. Any click reverses the direction, so it rises and is destroyed
 * above y 20. It plays its sound only when GameData.volume is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notification_Script : MonoBehaviour {
	public Text text;
	int letterIndex = 0;
	int goAway = 1;

	void Start () {
		if (GameData.volume) {
			GetComponent<AudioSource> ().Play ();
		}
		transform.position += new Vector3 (0f, 8f, 0f);
		text.text = string.Empty;
		InvokeRepeating ("ProgressText", 0f, 0.05f);
	}
	void ProgressText () {
		text.text += gameObject.name [letterIndex];
		letterIndex++;
		// Stops once the last letter is added.
		if (letterIndex > (gameObject.name).Length - 1) {
			CancelInvoke ("ProgressText");
		}
	}
	void Update () {
		// At 0.2 of the orthographic size, the banner keeps the same on-screen size at any zoom.
		transform.localScale = new Vector3 (Camera.main.orthographicSize, Camera.main.orthographicSize, 0f) * 0.2f;
		Vector3 pos = transform.position;
		if (pos.y > 2.5f) {
			transform.position -= new Vector3 (0f, Time.deltaTime * 10f, 0f) * goAway;
		}
		if (Input.GetMouseButtonDown (0)) {
			// Flipping the sign turns the downward slide into a climb that continues every frame.
			goAway = -1;
			transform.position -= new Vector3 (0f, Time.deltaTime * 10f, 0f) * goAway;
		}
		if (transform.position.y > 20f) {
			Destroy (gameObject);
		}
	}
}
