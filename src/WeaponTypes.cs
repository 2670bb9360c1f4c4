/*
 * Names the weapon kinds, numbered from zero in listed order.
 */
using UnityEngine;

public enum WeaponTypes
{
	PistolA,
	PistolB,
	AK47,
	ASKU,
	M249,
	MAC10,
	MP5K,
	ShotgunA,
	ShotgunB,
	SVD,
	M4
}
