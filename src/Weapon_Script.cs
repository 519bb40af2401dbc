/*
 * Sets up a thrown weapon. On spawn it caps the speed, discards throws that start in certain
 * screen regions or near (0, -250), otherwise plays the throw sound, and after 0.05 s adds the
 * weapon's price to System's cost. A collision cancels that pending charge, removes the weapon if
 * it comes within 0.02 s of spawning, and spawns the boom effect on a fast hit against Material.
 */
using UnityEngine;

public class Weapon_Script : MonoBehaviour {

	public GameObject boom;

	float time;

	void Start () {
		time = Time.time;

		// Start runs after Weaponary_Script assigns the throw velocity, so the cap applies to the
		// thrown speed; for example, (300, 400) becomes (60, 80).
		Vector2 velocity = GetComponent<Rigidbody2D> ().velocity;

		if (velocity.magnitude > 100) {
			GetComponent<Rigidbody2D> ().velocity = GetComponent<Rigidbody2D> ().velocity.normalized * 100;
		}
		// A start in the left 35% of the screen, above 40% of its height in mode 0 while the
		// menu's active is 0, or above 55% in mode 1, rejects the throw.
		if (Camera.main.WorldToScreenPoint (transform.position).x < 0.35f * Screen.width && Camera.main.WorldToScreenPoint (transform.position).y > 0.4f * Screen.height && System_Script.gameMode == 0 && GameObject.Find ("ToggleMenu").GetComponent<Menu_Script> ().active == 0) {
			Destroy (gameObject);
		} else if (Camera.main.WorldToScreenPoint (transform.position).x < 0.35f * Screen.width && Camera.main.WorldToScreenPoint (transform.position).y > 0.55f * Screen.height && System_Script.gameMode == 1) {

			Destroy (gameObject);
		} else if (Vector2.Distance(transform.position,new Vector2(0,-250))<244) {
			Destroy (gameObject);
		} else {
			if (GameObject.Find ("Throw_Sound")) {
				GameObject.Find ("Throw_Sound").GetComponent<Sound_Script> ().PlaySound ();
			}
		}

		// The charge is delayed so that an immediate collision can cancel it through CancelInvoke.
		Invoke ("PayForWeapon", 0.05f);
	}

	void PayForWeapon () {
		if (System_Script.gameMode == 0) {
			GameObject.Find ("ToggleMenu").GetComponent<Menu_Script> ().HideMenu ();
		}
		// Instantiated copies get the (Clone) suffix, so these names match spawned prefabs.
		if (gameObject.name == "Bomb(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 1500;
		}
		if (gameObject.name == "Basketball(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 500;
		}
		if (gameObject.name == "Dynamit(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 4500;
		}
		if (gameObject.name == "Nuke(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 50000;
		}
		if (gameObject.name == "ProximityBomb(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 2200;
		}
		if (gameObject.name == "Rock(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 50000;
		}
		if (gameObject.name == "Weight(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 25000;
		}
		if (gameObject.name == "RemoteBomb(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 3500;
		}
		if (gameObject.name == "Meteor(Clone)") {
			GameObject.Find ("System").GetComponent<System_Script> ().cost += 75000;
		}
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (Time.time - time < 0.02f) {
			Destroy (gameObject);
		}

		// Stops a pending PayForWeapon, so a weapon that collides within 0.05 s is never charged.
		CancelInvoke ();

		if (other.gameObject.tag == "Material") {
			// Only impacts faster than 15 units per second spawn the boom effect.
			if (GetComponent<Rigidbody2D> ().velocity.magnitude > 15) {
				GameObject smoke = Instantiate (boom);
				smoke.transform.position = transform.position;
			}
		}
	}
}
