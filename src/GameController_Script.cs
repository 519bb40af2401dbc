/*
 * Tracks a level built from Material-tagged objects around the globe. Every second SetLevel
 * measures the highest material. Each time it falls below the threshold, SetLevel lowers the
 * threshold by 5 and draws a new circle, and below 5 it reports the level done once. Separately,
 * GetDestruction reschedules itself every 0.1 s. It adds the drop in summed distances from (0,
 * -250) to the total and shows it scaled by 97.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController_Script : MonoBehaviour {
	public Text destruction_text;
	public float destroyedMaterialsBonus;
	public float destruction;
	void Start () {
		Invoke ("GetStartDestruction", 0.25f);
		Invoke ("GetDestruction", 0.5f);
		level = 10f;
		InvokeRepeating ("SetLevel", 1f, 1f);
		Invoke ("CreateCircle", 1f);
	}

	void CreateCircle () {
		Points_Script.CreateCircle (level);
	}

	float level;
	void SetLevel () {
		float check = CheckLevel ();
		// Lowers by only one step of 5 per tick, so a large drop takes several ticks.
		if (check < level) {
			level -= 5f;
			CreateCircle ();
		}
		if (CheckLevel () < 5f && !sentNotification) {
			PrepareFinish ();
		}
	}
	bool sentNotification;
	public void PrepareFinish () {
		Effect.LevelDone ();
		sentNotification = true;
	}
	float CheckLevel () {
		float farthest = 0f;
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("Material")) {
			// Measured from (0, -246) and offset by 246, so an object at the origin scores 0.
			if (Vector2.Distance (new Vector2 (0f, -250f + 4f), obj.transform.position) > farthest) {
				farthest = Vector2.Distance (new Vector2 (0f, -250f + 4f), obj.transform.position);
			}
		}
		return farthest - 250 + 4;
	}

	void GetStartDestruction () {
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("Material")) {
			destruction += Vector2.Distance (obj.transform.position, new Vector2 (0f, -250f));
		}
	}
	float before;
	void GetDestruction () {
		float now = 0f;
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("Material")) {
			now += Vector2.Distance (obj.transform.position, new Vector2 (0f, -250f));
		}
		// Enlarges the text when more than one unit of distance was lost since the last tick.
		if (before - now > 1f) {
			destruction_text.transform.localScale = new Vector3 (1.2f, 1.2f, 2);
		} else {
			destruction_text.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		// On the first tick before is 0, so this subtracts the current sum and cancels the start
		// sum that GetStartDestruction added.
		destruction += before - now;
		before = 0f;
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("Material")) {
			before += Vector2.Distance (obj.transform.position, new Vector2 (0f, -250f));
		}
		destruction_text.text = "Destruction:\n" + ((int)((destruction - destroyedMaterialsBonus) * 97f)).ToString ();
		Invoke ("GetDestruction", 0.1f);
	}
}
