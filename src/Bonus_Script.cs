/*
 * Bonus word that picks one of six labels from the frame count, then grows and fades every frame
 * and removes itself once it is fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Frame count mod 6 plus 1 gives 1 to 6; for example, frame 100 gives 4 + 1 = 5, which is
        // "Awesome".
        switch ((Time.frameCount %6)+1)
        {
            case 1: GetComponent<Text>().text = "Great"; break;
            case 2: GetComponent<Text>().text = "Wow"; break;
            case 3: GetComponent<Text>().text = "Good"; break;
            case 4: GetComponent<Text>().text = "Perfect"; break;
            case 5: GetComponent<Text>().text = "Awesome"; break;
            case 6: GetComponent<Text>().text = "Nice"; break;
        }
    }
	
	// Update is called once per frame
	void Update () {

        transform.localScale += new Vector3(Time.deltaTime, Time.deltaTime, 0);
        Text text = GetComponent<Text>();
        // Alpha drops by one per second, so a copy that starts at alpha 1 lasts about a second
        // while its scale grows by one per second.
        text.color -= new Color(0, 0,0, 1f * Time.deltaTime);

        if(GetComponent<Text>().color.a <0)
        {
            Destroy(gameObject);
        }
	}
}
