/*
 * Fades its sprite in from transparent, raising alpha by one per second, so it is opaque after one
 * second.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {
	float alpha;
	void Start () {
		alpha = 0f;
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
	}
	
	void Update () {
		alpha += Time.deltaTime;
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
	}
}
