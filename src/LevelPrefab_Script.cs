/*
 * Level selector item that slides with the move event and fades with distance from x 0. While
 * within one unit of centre, it sets its own name as the scene to load. Clicking it sends the
 * shift that centres it and plays its sound.
 */
using UnityEngine;

public class LevelPrefab_Script : MonoBehaviour {
	void Start () {
		LevelControl_Script.move += Move;
		GameData.volume = true;
	}

	void OnDisable () {
		LevelControl_Script.move -= Move;
	}

	void OnMouseDown () {
		if (Mathf.Abs (transform.position.x) < 1f) {
			ChangeScene_Script.scene = gameObject.name;
		}
	}
	void Update () {
		// Alpha is 2/|x + 0.1|: at x 1.9 it is 1, and at x 9.9 it is 0.2.
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 2f / Mathf.Abs (transform.position.x + 0.1f));
		// Called every frame, so the selection follows position rather than clicks.
		OnMouseDown ();
	}
	void Move (float x) {
		transform.position += new Vector3 (x, 0f, 0f);
	}
	void OnMouseOver () {
		if (Input.GetMouseButtonDown (0)) {
			float moveTo = -transform.position.x;
			GameObject.Find ("LevelControl").GetComponent<LevelControl_Script> ().AccessMove (moveTo);
			PlaySound ();
			print ("Move!");
		}
	}
	void PlaySound () {
		GetComponent<AudioSource> ().Play ();
	}
}
