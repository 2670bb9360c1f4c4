/*
 * Names the background scenery styles, each valued by its position counting from zero.
 */
using UnityEngine;

public enum BackgroundSceneryTypes
{
	Buildings,
	Trees,
	Cliffs,
	Empty,
	SpaceBuildings,
	City,
	GrassHills,
	Port,
	Industrial,
	MythicalWheatField,
	MythicalCornField,
	MythicalTown,
	SciFi,
	SciFi2,
	SciFi3,
	PostApoc1,
	PostApoc2,
	SciFiA
}
