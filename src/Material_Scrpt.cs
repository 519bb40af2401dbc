/*
 * Shifts this object vertically whenever Scroll_Script raises moveMenuMaterials, and unsubscribes
 * when disabled.
 */
using UnityEngine;

public class Material_Scrpt : MonoBehaviour {
	void Start () {
		Scroll_Script.moveMenuMaterials += Move;
	}

	void OnDisable () {
		Scroll_Script.moveMenuMaterials -= Move;
	}

	void Move (float y) {
		transform.position += new Vector3(0f, y, 0f);
	}
}
