/*
 * Locks the screen to landscape. PrepareChangeScene sets off a large explosion at this object and,
 * 0.75 s later, loads the scene named in the static scene field, resetting the camera zoom to 5
 * and clearing the weapon in GameData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene_Script : MonoBehaviour {
	public GameObject explosion;
	public static string scene;
	void Start () {
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToLandscapeLeft = true;
		// The named object is removed only when this scene starts more than ten seconds after
		// launch.
		if (Time.realtimeSinceStartup > 10f) {
			Destroy (GameObject.Find ("I paid real money, that you play this game. So please take a look :)"));
		}
	}

	public void PrepareChangeScene () {
		Invoke ("ChangeScene", 0.75f);
		// With its collider gone, the title no longer receives clicks during the delay.
		Destroy (GameObject.Find ("Title_Animation").GetComponent<BoxCollider2D> ());
		GameObject clone = Instantiate (explosion);
		clone.transform.position = transform.position;
		clone.transform.localScale *= 10f;
		clone.GetComponent<Explosion_Script> ().magnitude = 2000f;
	}

	void ChangeScene () {
		SceneManager.LoadScene (scene);
		GameData.cameraZoom = 5f;
		GameData.weapon = null;
	}

}
