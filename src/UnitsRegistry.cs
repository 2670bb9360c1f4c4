/*
 * Holds static unit data. Init builds a UnitInfo for every UnitTypes value, fills the fixed unit
 * pools and chooses CurrentUnits by GameModel.Level, with a random chance of an alien pool.
 * GetRandomUnit draws uniformly from CurrentUnits, and IsHuman and IsStrong read UnitsInfo, so
 * Init must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-type data: the prefab's resource path, troop cost, build time, and the two flags read by
/// IsStrong and IsHuman.
/// </summary>
public class UnitInfo
{
	public string PrefabPath;

	public int TroopCosts;

	public int BuildTime;

	public bool IsStrong;

	public bool IsHuman;

	public UnitInfo(string prefabPath, int troopCosts, int buildTime, bool isStrong, bool isHuman)
	{
		PrefabPath = prefabPath;
		TroopCosts = troopCosts;
		BuildTime = buildTime;
		IsStrong = isStrong;
		IsHuman = isHuman;
	}
}

public class UnitsRegistry : MonoBehaviour
{
	public static Dictionary<UnitTypes, UnitInfo> UnitsInfo = null;

	public static UnitTypes[] DefaultUnits;

	public static UnitTypes[] EasyUnits;

	public static UnitTypes[] MediumUnits;

	public static UnitTypes[] HardUnits;

	public static UnitTypes[] Aliens1;

	public static UnitTypes[] Aliens2;

	public static UnitTypes[] Aliens3;

	public static UnitTypes[] CurrentUnits;

	private static bool AllowDeviation;

	public static void Init()
	{
		UnitsInfo = new Dictionary<UnitTypes, UnitInfo>();
		foreach (UnitTypes unitType in System.Enum.GetValues(typeof(UnitTypes)))
		{
			// Every type gets the same defaults: the path "Units/" plus the enum name, cost 25,
			// build time 7, and neither strong nor human. Each call to Init replaces the whole
			// dictionary.
			UnitsInfo.Add(unitType, new UnitInfo("Units/" + unitType.ToString(), 25, 7, false, false));
		}
		DefaultUnits = new UnitTypes[18]
		{
			UnitTypes.MechDarkA,
			UnitTypes.MechDarkB,
			UnitTypes.MechDarkC,
			UnitTypes.MechDarkD,
			UnitTypes.DarkMechLightA,
			UnitTypes.DarkMechLightB,
			UnitTypes.DarkMechLightC,
			UnitTypes.DarkMechLightD,
			UnitTypes.DarkMechLightE,
			UnitTypes.DarkTankDrone,
			UnitTypes.DarkTankDroneS,
			UnitTypes.DarkTankSpiderA,
			UnitTypes.DarkTankMissiles,
			UnitTypes.DarkTankHumvee,
			UnitTypes.DarkTankHumveeB,
			UnitTypes.DarkTankM3A3,
			UnitTypes.EnemyLightTower,
			UnitTypes.EnemyHeavyTower
		};
		EasyUnits = new UnitTypes[4]
		{
			UnitTypes.DarkTankDroneS,
			UnitTypes.DarkTankMissiles,
			UnitTypes.DarkTankHumvee,
			UnitTypes.DarkTankHumveeB
		};
		MediumUnits = new UnitTypes[9]
		{
			UnitTypes.DarkTankDroneS,
			UnitTypes.DarkTankMissiles,
			UnitTypes.DarkTankHumvee,
			UnitTypes.DarkTankHumveeB,
			UnitTypes.DarkMechLightA,
			UnitTypes.DarkMechLightB,
			UnitTypes.DarkMechLightC,
			UnitTypes.DarkMechLightD,
			UnitTypes.DarkMechLightE
		};
		HardUnits = new UnitTypes[11]
		{
			UnitTypes.DarkTankDroneS,
			UnitTypes.DarkTankMissiles,
			UnitTypes.DarkTankHumvee,
			UnitTypes.DarkTankHumveeB,
			UnitTypes.DarkMechLightA,
			UnitTypes.DarkMechLightB,
			UnitTypes.DarkMechLightC,
			UnitTypes.DarkMechLightD,
			UnitTypes.DarkMechLightE,
			UnitTypes.DarkTankM3A3,
			UnitTypes.EnemyLightTower
		};
		Aliens1 = new UnitTypes[2]
		{
			UnitTypes.AlienA,
			UnitTypes.AlienB
		};
		Aliens2 = new UnitTypes[2]
		{
			UnitTypes.AlienC,
			UnitTypes.AlienD
		};
		Aliens3 = new UnitTypes[4]
		{
			UnitTypes.AlienA,
			UnitTypes.AlienB,
			UnitTypes.AlienC,
			UnitTypes.AlienD
		};
		// Above level 20 there is a 20% chance of aliens. Within that, each branch draws a fresh
		// Random.value, so Aliens1 gets 50%, Aliens2 25% and Aliens3 25%. For example, at level 22
		// the draws 0.9, then 0.3, then 0.7 give Aliens2.
		if (Random.value > 0.8f && GameModel.Level > 20)
		{
			if (Random.value > 0.5f)
			{
				CurrentUnits = Aliens1;
			}
			else if (Random.value > 0.5f)
			{
				CurrentUnits = Aliens2;
			}
			else
			{
				CurrentUnits = Aliens3;
			}
		}
		else if (GameModel.Level < 15)
		{
			CurrentUnits = EasyUnits;
		}
		else if (GameModel.Level < 25)
		{
			CurrentUnits = MediumUnits;
		}
		else
		{
			CurrentUnits = HardUnits;
		}
	}

	public static void SetNewCurrentAliens()
	{
		if (Random.value > 0.5f)
		{
			AllowDeviation = true;
		}
		else
		{
			AllowDeviation = false;
		}
	}

	private static UnitTypes GetRandomUnit(UnitTypes[] units)
	{
		// The integer Range excludes its maximum, so the index runs from 0 to Length - 1. An empty
		// array would throw.
		int index = Random.Range(0, units.Length);
		return units[index];
	}

	public static bool IsHuman(UnitTypes unit)
	{
		// Before Init, UnitsInfo is null and this lookup throws.
		return UnitsInfo[unit].IsHuman;
	}

	public static bool IsStrong(UnitTypes unit)
	{
		return UnitsInfo[unit].IsStrong;
	}

	public static UnitTypes GetRandomUnit()
	{
		return GetRandomUnit(CurrentUnits);
	}
}
