/*
 * Follows the mouse at a fixed 0.2 scale on z 0 and keeps whatever material object is handed to
 * SetMaterial.
 */
using UnityEngine;

public class MaterialTransport_Script : MonoBehaviour {
	public Sprite sprite;
	public GameObject material;

	void Update () {
		transform.localScale = new Vector3 (0.2f, 0.2f, 0f);
		transform.position = new Vector3 ((Camera.main.ScreenToWorldPoint (Input.mousePosition)).x, (Camera.main.ScreenToWorldPoint (Input.mousePosition)).y, 0f);
	}
	public void SetMaterial (GameObject obj) {
		material = obj;
	}
}
