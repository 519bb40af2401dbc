/*
 * Scores destruction as the fall in an energy total over Build_Script's objects: mass times
 * distance from the globe centre (0, -250) times 10. Reset captures the start energy. A smoothed
 * copy then follows the live energy at up to 10000 per second. When its drop nears the largest
 * possible drop, one achievement and 100 glitter objects are spawned, only once per Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestructionMeter_Script : MonoBehaviour {
	public Text destructionMeter_text;
	public GameObject achievement;
	public GameObject glitter;
	float energy_start;
	float energy_Slow;
	bool achievementDone;
	void Start () {
		energy_Slow = 0f;
		Reset ();
	}

	float energy;
	float GetEnergy () {
		energy = 0f;
		foreach (GameObject obj in GameObject.Find ("System").GetComponent<Build_Script> ().objects) {
			if (obj != null) {
				energy += obj.GetComponent<Rigidbody2D> ().mass * Vector2.Distance (obj.transform.position, new Vector2 (0f, -250f)) * 10f;
			}
		}
		return energy;
	}
	float GetMinEnergy () {
		float min = 0f;
		foreach (GameObject obj in GameObject.Find ("System").GetComponent<Build_Script> ().objects) {
			if (obj != null) {
				// The floor assumes every object rests at distance 247 from the centre.
				min += obj.GetComponent<Rigidbody2D> ().mass * 247f;//246f + 1f;
			}
		}
		return min * 10f;
	}
	public void Reset () {
		energy_start = energy_Slow = GetEnergy ();
		achievementDone = false;
		// Also clears any achievement already spawned, so a new one can appear.
		Destroy (GameObject.Find ("Achievement(Clone)"));
	}
	void Update () {
		// The threshold is the maximum drop scaled down by 0.05% per object; for example, 100
		// objects need 1 - 100 * 0.0005 = 95% of it.
		if ((energy_start - energy_Slow) > ((energy_start - GetMinEnergy ()) * (1f - GameObject.Find ("System").GetComponent<Build_Script>().objects.Count * 0.0005f))) {
			AchievementControl ();
		}
		// Refreshes the energy field that the next line moves towards.
		GetEnergy ();
		energy_Slow = Mathf.MoveTowards (energy_Slow, energy, 10000f * Time.deltaTime);
		if (System_Script.gameMode == 0) {
			destructionMeter_text.text = "Destruction:\n" + ((int)(energy_start - energy_Slow)).ToString () + "/" + ((int)(energy_start - GetMinEnergy ())).ToString ();
		}
	}
	void AchievementControl () {
		if (!achievementDone) {
			Instantiate (achievement);
			for (int i = 0; i != 100; i++) {
				Instantiate (glitter);
			}
		}
		achievementDone = true;
	}
}
