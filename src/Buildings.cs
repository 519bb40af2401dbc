/*
 * Integer identifiers for the seven building kinds, numbered 0 to 6, with the maximum number of
 * material components each kind can have.
 */
using UnityEngine;
using System.Collections;

public static partial class Build {
/// <summary>
/// набор идентификаторов для различных типов зданий.
/// </summary>
public static class Buildings {
	public const int Stack = 0;
	public const int Pyramid = 1;
	public const int Wall = 2;

	public const int House = 3;
	public const int Tower = 4;

	public const int Castle = 5;
	public const int Charthouse = 6;

	// максимальное кол-во компонентов этих построек
	public const int StackMaterialCount = 1;
	public const int PyramidMaterialCount = 1;
	public const int WallMaterialCount = 1;

	/// <summary>
	/// House, tower and castle allow two materials; every other kind allows one.
	/// </summary>
	public const int HouseMaterialCount = 2;
	public const int TowerMaterialCount = 2;

	public const int CastleMaterialCount = 2;
	public const int CharthouseMaterialCount = 1;
}
}
