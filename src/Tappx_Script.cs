/*
 * Preloads an interstitial ad and shows it only when it is ready and more than 10 seconds have
 * passed since the level loaded.
 */
using UnityEngine;

public class Tappx_Script : MonoBehaviour
{
    void Start()
    {
        TappxManagerUnity.instance.loadInterstitial(false);
    }

    public void ShowAd()
    {
        if (TappxManagerUnity.instance.isInterstitialReady() && Time.timeSinceLevelLoad > 10)
        {
            TappxManagerUnity.instance.interstitialShow();
        }
        
        // A new interstitial is requested after every call, whether or not one was shown.
        TappxManagerUnity.instance.loadInterstitial(false);
    }
    
}
