/*
 * Turns two sprites into buttons. Each frame, a left-button release over the like collider opens
 * the store page, and a release over the share collider opens the share sheet.
 */
using UnityEngine;

public class LevelDone_Script : MonoBehaviour {

	public GameObject like;
	public GameObject share;

	void Update () {
		// The mouse is mapped from screen to world space because OverlapPoint tests world
		// coordinates, and GetMouseButtonUp is true only on the frame of release.
		if (like.GetComponent<BoxCollider2D> ().OverlapPoint (new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y)) && Input.GetMouseButtonUp (0)) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.crashdemo");
		}

		if (share.GetComponent<BoxCollider2D> ().OverlapPoint (new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y)) && Input.GetMouseButtonUp (0)) {
			Share_Script.shareText ();
		}
	}

}
