/*
 * Each frame copies the sprite of the weapon equipped in Weaponary_Script on System into this UI
 * Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedWeapon_Script : MonoBehaviour {

	void Update () {
		GameObject equippedWeapon = GameObject.Find ("System").GetComponent<Weaponary_Script> ().equiped;

		GetComponent<Image> ().sprite = equippedWeapon.GetComponent<SpriteRenderer> ().sprite;
	}
}
