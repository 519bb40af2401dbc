using UnityEngine;

public class Load_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Logs the raw record count each frame.
        print(CSVReader.progress);
	}
}
