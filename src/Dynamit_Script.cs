/*
 * Dynamite that stops on spawn. Three seconds later it replaces itself with an explosion of
 * magnitude 2500 and plays the bomb sound.
 */
using UnityEngine;

public class Dynamit_Script : MonoBehaviour {
	public GameObject explosion;

	void Start () {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
		Invoke ("Explode", 3f);
	}

	void Explode () {
		GameObject clone = Instantiate (explosion);
		clone.transform.position = transform.position;
		clone.GetComponent<Explosion_Script> ().magnitude = 2500f;
		Destroy (this.gameObject);
		GameObject.Find ("Bomb_Sound").GetComponent<Sound_Script> ().PlaySound ();
	}
}
