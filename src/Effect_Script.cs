using UnityEngine;

/// <summary>
/// Hands its inspector prefabs to the static Effect class, and measures how high the pieces stand.
/// </summary>
public class Effect_Script : MonoBehaviour {

	public GameObject particle;
	public GameObject notification;
	public GameObject levelDoneNotification;

	void Start () {
		Effect.particle = particle;
		Effect.notification = notification;
		Effect.levelDoneNotification = levelDoneNotification;
	}

	/// <summary>
	/// How far all pieces stand above the 247 from the globe's centre at which a piece rests, added up.
	/// </summary>
	public float getGlobalHeight () {
		float height = 0f;
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("Material")) {
			height += Vector2.Distance (obj.transform.position, new Vector2 (0f, -250f)) - 247f;
		}
		return height;
	}

	/// <summary>
	/// The lowest the pieces can reach together: 247 from the globe's centre each.
	/// </summary>
	public float getMinimumHeight () {
		return GameObject.FindGameObjectsWithTag ("Material").Length * 247f;
	}
}
