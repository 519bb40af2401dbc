/*
 * A counter toggles the menu canvas: from 0 a toggle hides it, and from 1 it shows it and resets
 * to 0. Each flip rotates this object half a turn. HideMenu rotates only if the canvas was
 * showing, then sets 1 so the next toggle shows it.
 */
using UnityEngine;

public class Menu_Script : MonoBehaviour {
	public Canvas menu_canvas;
	public int active;
	public void HideMenu () {
		if (menu_canvas.isActiveAndEnabled) {
			transform.Rotate (new Vector3 (0f, 0f, 180f));
		}
		menu_canvas.gameObject.SetActive (false);
		active = 1;
	}

	public void ToggleMenu () {
		active += 1;
		if (active == 1) {
			menu_canvas.gameObject.SetActive (false);
			transform.Rotate (new Vector3 (0f, 0f, 180f));
		}
		if (active == 2) {
			menu_canvas.gameObject.SetActive (true);
			transform.Rotate (new Vector3 (0f, 0f, 180f));
		}
		if (active == 2) {
			active = 0;
		}
	}
}
