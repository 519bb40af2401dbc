/*
 * Copies the object's name into its Text every frame, so renaming the object changes the shown
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Letter_Script : MonoBehaviour {
	void Start () {
		
	}
			
	void Update () {
		GetComponent<Text> ().text = gameObject.name;
	}
}
