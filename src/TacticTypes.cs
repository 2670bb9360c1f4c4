/*
 * Two tactics, with Defend at zero and Attack at one.
 */
using UnityEngine;

public enum TacticTypes
{
	Defend,
	Attack
}
