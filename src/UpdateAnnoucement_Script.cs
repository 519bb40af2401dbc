/*
 * Shows a countdown text, refreshed every second starting at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateAnnoucement_Script : MonoBehaviour {

	void Start () {
		InvokeRepeating ("SetTime", 0, 1);
	}

	void SetTime () {
		GetComponent<Text> ().text = TimeTillUpdate ();
	}

	string TimeTillUpdate () {
		
		string result;
		int updateDay = 6;

		// Example: day 100 gives 100 % 7 = 2, so 4d; at 14:30:15 the rest adds 9h29m45s, giving
		// 4d9h29m45s.
		result = (updateDay - System.DateTime.Now.DayOfYear % 7).ToString() + "d";
		int hours = 24 - System.DateTime.Now.Hour - 1;
		int minutes = 60 - System.DateTime.Now.Minute - 1;
		int seconds = 60 - System.DateTime.Now.Second;

		result = result + hours + "h" + minutes + "m" + seconds + "s";

		return result;
	}
}
