/*
 * Static fields that keep values across scene loads, unlike component fields.
 */
using UnityEngine;

public static class GameData {

	public static bool isStart = true;
	public static bool volume;
	public static float destructionPoints;
	public static float cameraZoom;
	public static GameObject weapon;
}
