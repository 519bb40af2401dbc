using UnityEngine;
public class Rate_Script : MonoBehaviour
{

    float time;
    bool rate_possible;

    void Update()
    {
        time += Time.deltaTime;

        if(time > 3 && !rate_possible)
        {     
            // The rate prompt only moves onto the "Rate" sorting layer after 3 seconds, once, so a
            // click can hide it again.
            rate_possible = true;
            GetComponent<SpriteRenderer>().sortingLayerName = "Rate";
        }
    }

    void OnMouseDown()
    {
        print("Clicked");
        // Moving back to "Default" hides the prompt again once it has been clicked.
        GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
}
