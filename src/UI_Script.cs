/*
 * Hides or shows a UI element by disabling or enabling whichever Dropdown, Slider and Image
 * components it has, leaving the GameObject active so its scripts keep running.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Script : MonoBehaviour {

	public UI_Script () {
	}

	/// <summary>
	/// Each component is checked for null first because an element may carry any subset of the
	/// three.
	/// </summary>
	public void Hide () {
		if (GetComponent<Dropdown> () != null)
			GetComponent<Dropdown> ().enabled = false;
		if (GetComponent<Slider> () != null)
			GetComponent<Slider> ().enabled = false;
		if (GetComponent<Image> () != null)
			GetComponent<Image> ().enabled = false;
	}

	public void Show () {
		if (GetComponent<Dropdown> () != null)
			GetComponent<Dropdown> ().enabled = true;
		if (GetComponent<Slider> () != null)
			GetComponent<Slider> ().enabled = true;
		if (GetComponent<Image> () != null)
			GetComponent<Image> ().enabled = true;
	}
}
