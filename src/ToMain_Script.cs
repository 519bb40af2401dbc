/*
 * Loads the "Sandbox Mode" scene, which System_Script maps to game mode 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToMain_Script : MonoBehaviour
{
	public void ToMain ()
	{
        SceneManager.LoadScene("Sandbox Mode");

        print("Clicked");
	}

    
}
