using UnityEngine;
using UnityEngine.UI;

//==========================================================================================
/// <summary>
/// класс для хранилища данных для сцены игры
/// </summary>
//==========================================================================================
public static class SceneDataTransport_Script {
	/// <summary>
	/// Static fields persist across scene loads. Until something assigns them, zoom, shift and
	/// weapon all read 0.
	/// </summary>
	public static float cameraZoomLevel;
	public static float cameraShift;

	public static int equipedWeapon;
}
