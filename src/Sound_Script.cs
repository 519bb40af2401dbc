/*
 * Plays its AudioSource with the pitch matched to Time.timeScale, so slow motion lowers the pitch.
 * Nothing plays while GameData.volume is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sound_Script : MonoBehaviour
{
    public void PlaySound(float volume)
    {

        // Impacts slower than 2 are silent.
        if(volume < 2 || GameData.volume == false)
        {
            return;
        }

        GetComponent<AudioSource>().pitch = Time.timeScale;
        // Volume is a tenth of the speed, for example 0.8 at speed 8. Speeds of 10 and above reach
        // the AudioSource maximum of 1.
        GetComponent<AudioSource>().volume = 0.1f * volume;
        gameObject.GetComponent<AudioSource>().Play();
        
    }

    public void PlaySound()
    {

        if(GameData.volume == false)
        {
            return;
        }

        GetComponent<AudioSource>().pitch = Time.timeScale;
        GetComponent<AudioSource>().volume = 0.1f;
        GetComponent<AudioSource>().Play();
        
    }

    public void StopSound()
    {
        GetComponent<AudioSource>().Stop();
    }
}
