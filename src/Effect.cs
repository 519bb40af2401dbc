/*
 * Static helpers for visual feedback whose prefab fields must be assigned before use. Particles
 * copy the sprite, rotation and position of a given object. Notifications carry their message as
 * the spawned object's name, which the display scripts read back as text.
 */
using UnityEngine;

public static class Effect {
	public static GameObject particle;
	public static GameObject notification;
	public static GameObject levelDoneNotification;
	public static void CreateParticles (GameObject clone) {
		// Spawns five particles, all at the same pose.
		for (int i = 0; i != 5; i++) {
			GameObject add = GameObject.Instantiate (particle);
			add.GetComponent<SpriteRenderer> ().sprite = clone.GetComponent<SpriteRenderer> ().sprite;
			add.transform.rotation = clone.transform.rotation;
			add.transform.position = clone.transform.position;
		}
	}

	public static void CreateBonus () {
		GameObject.Find ("Bonus").GetComponent<BonusControl_Script> ().CreateBonus ();
	}

	public static void CreateNotification (string notificationText) {
		GameObject add = GameObject.Instantiate (notification);
		add.name = notificationText;
	}

	public static void LevelDone () {
		// Does nothing when no prefab is set.
		if (levelDoneNotification != null) {
			GameObject add = GameObject.Instantiate (levelDoneNotification);
			add.name = "Well Done!";
		}
	}
}
