/*
 * Handles choosing and throwing weapons. SelectWeapon maps the WeaponMenu dropdown index to a
 * prefab in equiped, and Update turns a press-and-release gesture into a thrown copy of that
 * prefab. Each copy is tracked in weapons for RemoveAll, and the choice is stored in GameData so
 * the next Start restores it. Two-finger touches block throwing until half a second after they
 * end, and ExplodeRemoteBombs passes explodeRemoteBombs through Useful.Toggle now and again 0.5 s
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Weaponary_Script : MonoBehaviour {

	public GameObject noObject;
	public GameObject bomb;
	public GameObject proximityBomb;
	public GameObject dynamit;
	public GameObject basketball;
	public GameObject anvil;
	public GameObject nuke;
	public GameObject weight;
	public GameObject remoteBomb;
	public GameObject meteor;

	public bool explodeRemoteBombs;

	enum weapon {
		bomb,
		basketball,
		dynamit,
		proximityBomb,
		anvil,
		nuke,
		remoteBomb,
		meteor
	}

	weapon selectedWeapon;

	Vector2 mouse_start;
	float time_start; 

	/// <summary>
	/// Holds every weapon thrown by Update, so RemoveAll can destroy them.
	/// </summary>
	public List<GameObject> weapons;

	float cooldown;

	public GameObject equiped;
	GameObject createdWeapon;


	void Start () {
		SelectWeapon ();

		// A weapon saved in an earlier scene overrides the dropdown choice, and the label shows
		// that prefab's name.
		if (GameData.weapon != null) {
			equiped = GameData.weapon;
			GameObject.Find ("Label").GetComponent<Text> ().text = equiped.gameObject.name;
		}
	}

	public void SelectWeapon () {
		// Index 0 is basketball, then bomb, dynamit, proximityBomb, anvil, nuke, weight and
		// remoteBomb, with meteor at 8; any other value equips noObject.
		if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 0) {
			equiped = basketball;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 1) {
			equiped = bomb;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 2) {
			equiped = dynamit;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 3) {
			equiped = proximityBomb;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 4) {
			equiped = anvil;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 5) {
			equiped = nuke;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 6) {
			equiped = weight;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 7) {
			equiped = remoteBomb;
		} else if (GameObject.Find ("WeaponMenu").GetComponent<Dropdown> ().value == 8) {
			equiped = meteor;
		} else {
			equiped = noObject;
		}
	}

	void Update () {
		cooldown -= Time.deltaTime;

		// While two fingers are down the cooldown keeps resetting, so throws stay blocked until
		// 0.5 s after the pinch ends.
		if (Input.touchCount == 2) {
			cooldown = 0.5f;
		}

		if (Input.touchCount <= 1 && Input.GetMouseButtonDown (0) && cooldown < 0f) {
			// Records where the drag starts in world space and when.
			mouse_start = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
			time_start = Time.time;
		}

        // A release within 121 units of Globe throws nothing.
        if (Input.touchCount <= 1 && cooldown < 0f && Input.GetMouseButtonUp (0) && Vector2.Distance(Camera.main.ScreenToWorldPoint(Input.mousePosition), GameObject.Find("Globe").transform.position)>121) {
			createdWeapon = Instantiate (equiped);
			createdWeapon.transform.position = Useful.AdaptMousePosition();
			createdWeapon.transform.Rotate (new Vector3 (0, 0, Useful.GetAngle (new Vector2 (0, -250), createdWeapon.transform.position)));
			// Velocity is drag distance divided by drag time; for example, 10 units to the right
			// in 0.2 s gives about (50, 0). The 0.0001 keeps the division defined for an instant
			// release.
			createdWeapon.GetComponent<Rigidbody2D> ().velocity = new Vector2 ((Camera.main.ScreenToWorldPoint (Input.mousePosition).x - mouse_start.x) / (Time.time - time_start + 0.0001f), (Camera.main.ScreenToWorldPoint (Input.mousePosition).y - mouse_start.y) / (Time.time - time_start + 0.0001f));
			weapons.Add (createdWeapon);

		}


		// Saved every frame so that a scene reload keeps the choice.
		GameData.weapon = equiped;
	}

	public void RemoveAll () {
		// Works on the Weaponary_Script of System, which may differ from this instance.
		for (int i = 0; i!=GameObject.Find("System").GetComponent<Weaponary_Script>().weapons.Count; i++) {
			DestroyObject (GameObject.Find("System").GetComponent<Weaponary_Script>().weapons [i]);
		}
		GameObject.Find("System").GetComponent<Weaponary_Script>().weapons.Clear ();
	}

	public void ExplodeRemoteBombs () {
		// The same Useful.Toggle call runs again 0.5 s later in DeactivateExplodeRemoteBombs.
		explodeRemoteBombs = Useful.Toggle (explodeRemoteBombs);
		Invoke ("DeactivateExplodeRemoteBombs", 0.5f);
	}

	void DeactivateExplodeRemoteBombs () {
		explodeRemoteBombs = Useful.Toggle (explodeRemoteBombs);
	}
}
