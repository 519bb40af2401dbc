/*
 * Opens the Android share sheet with a fixed subject and body through Unity's Java bridge. It uses
 * Android classes, so it works only in an Android player.
 */
using UnityEngine;

public static class Share_Script {

	static string subject = "https://play.google.com/store/apps/details?id=com.example.crashdemo";
	static string body = "Try out this awesome PHYSIC DESTRUCTION SIMULATOR for free!\n " +
		"https://play.google.com/store/apps/details?id=com.example.crashdemo";

	public static void shareText() {

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		// The Intent setters return the Intent itself, hence Call with an AndroidJavaObject
		// result, which is discarded.
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// Wrapping the intent in a chooser titled Share Via makes Android list the matching apps
		// instead of using a default, and the chooser is started from Unity's current activity.
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", chooser);
	}
		
}
