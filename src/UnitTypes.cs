/*
 * Names the unit kinds, numbered from zero by position, so Random is zero and Default is one.
 */
using UnityEngine;

public enum UnitTypes
{
	Random,
	Default,
	MechDarkA,
	MechDarkB,
	MechDarkC,
	MechDarkD,
	DarkMechLightA,
	DarkMechLightB,
	DarkMechLightC,
	DarkMechLightD,
	DarkMechLightE,
	DarkTankDrone,
	DarkTankDroneS,
	DarkTankSpiderA,
	DarkTankMissiles,
	DarkTankHumvee,
	DarkTankHumveeB,
	DarkTankM3A3,
	EnemyLightTower,
	EnemyHeavyTower,
	AlienA,
	AlienB,
	AlienC,
	AlienD,
	None
}
