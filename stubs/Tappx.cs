// Stand-in for the Tappx ad SDK's Unity manager. There is no ad network here: an interstitial is ready
// after loadInterstitial, and showing it prints "ad: interstitial shown" and uses it up.
using UnityEngine;

public class TappxManagerUnity
{
    public static TappxManagerUnity instance = new TappxManagerUnity();
    bool ready;

    public void loadInterstitial(bool autoShow) { ready = true; }
    public bool isInterstitialReady() { return ready; }

    public void interstitialShow()
    {
        if (!ready) return;
        ready = false;
        Engine.Print("ad: interstitial shown");
    }
}
