/*
 * Shows the slider value as gravity, one unit being 0.2 g. It also sets the Globe's point effector
 * to the negated value, and a negative force attracts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control_Script : MonoBehaviour {
	public Slider mainSlider;
	public Text gravity_text;
	void Start () {
		SetText ();
	}

	public void SetText () {
		if (gravity_text != null) {
			gravity_text.text = "Gravity: " + (0.2f * mainSlider.value).ToString () + "g";
			GameObject.Find ("Globe").GetComponent<PointEffector2D> ().forceMagnitude = -mainSlider.value;
		}
	}
}
