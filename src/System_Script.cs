/*
 * Holds the static gravity and gameMode values that physics objects read. It drives the cost
 * counter, gravity and speed labels, the FPS readout, the remote-bomb button, sound toggling, and
 * scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class System_Script : MonoBehaviour
{
    public static float gravity;
    public static int gameMode;
    public GameObject remoteBombButton;
    public Text cost_text;
    public Text fps_text;
    public Text timeSpeed_text;
    public Text gravity_text;
    public float cost;
    private float cost_Slow;
    private float sound_target;
    
    // Use this for initialization
    public void Start()
    {
        // gameMode is static and outlives scenes, so both branches assign it.
        Scene currentScene = SceneManager.GetActiveScene();
        // Any scene other than "Sandbox Mode" switches to mode 1, which turns on collision
        // destruction; "Sandbox Mode" sets mode 0 again, since the field is static.
        if(currentScene.name != "Sandbox Mode")
        {
            gameMode = 1;
        }
        else
        {
            gameMode = 0;
        }
        print("Scene Name: " + SceneManager.GetActiveScene().name + " therefor Gamemode is: " + gameMode);

        // The gravity = 5 assignment below overwrites this slider value, so every scene starts at
        // 5, which the gravity label shows as 1 g.
        SetGravity();

        Invoke("UpdateFPS", 0.5f);

        gravity = 5;

        Time.timeScale = 1;

        GameData.volume = true;

    }

    public void SetTimeScale()
    {
        Time.timeScale = GameObject.Find("TimeControl").GetComponent<Slider>().value;
        timeSpeed_text.text = "Time Speed: " + Time.timeScale + " x";
    }

    void UpdateFPS()
    {
        if(fps_text != null)
        {
            // FPS is computed from the last frame's duration only.
            fps_text.text = "FPS: " + (int)(1/Time.deltaTime) + "\nFrameTime: " + Time.deltaTime * 1000;
            // This reschedules itself every 0.5 seconds. If fps_text is missing, the loop ends for
            // good.
            Invoke("UpdateFPS", 0.5f);
        }
    }

    public void SetGravity()
    {
        try
        {
            // A missing slider makes the lookup throw, which falls back to 5.
            gravity = GameObject.Find("GravitySlider").GetComponent<Slider>().value;
        }
        catch 
        {
            gravity = 5;
        }
    }

    public void SetGravityText()
    {
        try
        {
            // The text shows gravity divided by 5, so 10 displays as "2 g".
            gravity_text.text = "Gravity: " + (System_Script.gravity / 5).ToString() + " g";
        }
        catch
        {}
    }

    void Update()
    {
        // The displayed cost moves toward the real cost at 1000 per second of scaled time, so a
        // jump from 0 to 2500 takes 2.5 seconds.
        cost_Slow = Mathf.MoveTowards(cost_Slow, cost, 1000f * Time.deltaTime);
        cost_text.text = "Costs:\n" + (int)cost_Slow;
        SetGravityText();
        CheckForRemoteBombs();
    }

    public void CheckForRemoteBombs()
    {
        if(GameObject.Find("RemoteBomb(Clone)") != null)
        {
            remoteBombButton.SetActive(true);
        }
        else
        {
            remoteBombButton.SetActive(false);
        }
    }

    public void ToggleSound()
    {
        if(GameData.volume == true)
        {
            GameData.volume = false;
        }
        else
        {
            GameData.volume = true;
        }
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene("Menu");
    }

    public void MenuScene()
    {
        SceneManager.LoadScene("StartMenu");
    }

    public void ReloadScene()
    {
        print("Load: " + SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
