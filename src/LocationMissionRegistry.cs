/*
 * A static catalogue of the four zones and their missions, with the star and unlock rules. Init
 * fills ZoneNames and one LocationInfo list per zone, once; every other method indexes those
 * lists, so Init must run first. A star is a completed mission: a zone opens when the previous
 * zone has at least the listed minimum of stars, and a location opens when its own zone has at
 * least its StarsToUnlock. Zone-unlock notice flags are saved in PlayerPrefs per zone index.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationMissionRegistry
{
    /// <summary>
    /// The outer index is the zone and the inner index the location, in the same order as
    /// ZoneNames.
    /// </summary>
    public static List<List<LocationInfo>> LocationInfoList;
    public static string[] ZoneNames;

    private static bool _inited = false;
    private const string ZONE_UNLOCKED_NOTIFICATION_SHOWED = "ZONE_UNLOCKED_NOTIFICATION_SHOWED";

    /// <summary>
    /// Indexed by the zone being unlocked: entry 1 is the stars needed in zone 0 to open zone 1.
    /// Entry 0 makes GetNeededStarsToUnlockZone(0) return 0.
    /// </summary>
    private static readonly int[] _minStarsToUnlockNextZone = new int[]
        {0, 5, 5, 5, 5};

    public static readonly int[] MaxStarsInZone = new int[]
        {12, 30, 24, 30};

    /// <summary>
    /// Create list of mission
    /// </summary>
    public static void Init()
    {
        // The early return keeps the lists from the first call; completion is not cached here but
        // read from PlayerPrefs on every query.
        if (_inited)
        {
            return;
        }

        ZoneNames = new string[] {
			"Northumbria",
			"The Levant",
			"Alpha Centauri",
			"Hell" };

        LocationInfoList = new List<List<LocationInfo>>();

        List<LocationInfo> zone0Locations = new List<LocationInfo>();
        // Arguments are prefs name, background, player castle, opponent castle, stars to unlock,
        // text, unit types, player gold and dark-background flag. 0_0 needs 0 stars, so the first
        // mission is always open.
        zone0Locations.Add(

            new LocationInfo("0_0", 0, 0, 0, 0,
            "Destroy the Obrisal Dynasty", 2, 500, false)


        );

        zone0Locations.Add(

            new LocationInfo("0_1", 1, 0, 1, 1,
            "The Ukhousian Dynasty must fall", 3, 200, false)


        );


        zone0Locations.Add(

            new LocationInfo("0_2", 2, 1, 2, 1,
            "Obliterate the Hosha Kingdom", 3, 200, false)


        );



        zone0Locations.Add(

            new LocationInfo("0_3", 3, 1, 3, 2,
            "Burn down the Oqaris Kingdom", 4, 200, false)


        );


        zone0Locations.Add(

            new LocationInfo("0_4", 4, 2, 4, 3,
            "Vanquish the Midour Dynasty", 4, 200, false)


        );


        zone0Locations.Add(

            new LocationInfo("0_5", 5, 2, 5, 4,
            "Destroy the Yiddearian Kingdom", 5, 200, false)


        );

        zone0Locations.Add(

            new LocationInfo("0_6", 6, 1, 6, 4,
            "Capture the Chaiyurus Dynasty", 5, 200, false)


        );


        List<LocationInfo> zone1Locations = new List<LocationInfo>();

        zone1Locations.Add(

            new LocationInfo("1_0", 20, 3, 9, 0,
            "Defeat the Gaiyura Kingdom", 6, 300, false)

        );


        zone1Locations.Add(

            new LocationInfo("1_1", 21, 4, 10, 0,
            "Obliterate the Daequca Dynasty", 6, 300, false)

        );


        zone1Locations.Add(

            new LocationInfo("1_2", 22, 4, 11, 0,
            "The Elakrumor Kingdom must fall", 6, 300, false)

        );


        zone1Locations.Add(

            new LocationInfo("1_3", 15, 0, 15, 2,
            "Vanquish the Pheadora Dynasty", 6, 300, true)

        );


        zone1Locations.Add(

            new LocationInfo("1_4", 18, 0, 13, 2,
            "Defeat the Godel Kingdom", 7, 300, true)

        );

        zone1Locations.Add(

            new LocationInfo("1_5", 29, 0, 12, 3,
            "The Situs Kingdom must be destroyed", 7, 300, true)

        );

        zone1Locations.Add(

            new LocationInfo("1_6", 28, 0, 14, 4,
            "Destroy the Chaeris Empire", 7, 300, true)

        );

        List<LocationInfo> zone2Locations = new List<LocationInfo>();

        zone2Locations.Add(

             new LocationInfo("2_0", 24, 0, 24, 0,
            "Destroy the Ledel Dynasty", 10, 100, false)

        );


        zone2Locations.Add(

            new LocationInfo("2_1", 25, 0, 25, 1,
            "Invade the Naemore Kingdom", 10, 100, false)

        );


        zone2Locations.Add(

			new LocationInfo("2_2", 30, 0, 26, 2,
			"Capture the Auprodour Empire", 10, 100, false)

        );

        zone2Locations.Add(

			new LocationInfo("2_3", 31, 0, 27, 3,
			"Destroy the Phira Empire", 10, 100, false)

        );

        zone2Locations.Add(

			new LocationInfo("2_4", 32, 0, 28, 3,
			"The Crousinao Empire must fall", 10, 100, false)

        );

        zone2Locations.Add(

			new LocationInfo("2_5", 33, 0, 29, 4,
			"Obliterate the Aslopotish Empire", 10, 100, false)

        );

        List<LocationInfo> zone3Locations = new List<LocationInfo>();

        zone3Locations.Add(

            new LocationInfo("3_0", 35, 0, 17, 0,
            "Destroy the Ivagary Kingdom", 8, 200, false)

        );


        zone3Locations.Add(

            new LocationInfo("3_1", 36, 0, 18, 0,
            "The Doubbicuria Kingdom must fall", 8, 200, false)

        );


        zone3Locations.Add(

            new LocationInfo("3_2", 37, 0, 19, 1,
            "The Qaesrisal Dynasty must end", 8, 200, false)


        );

        zone3Locations.Add(

            new LocationInfo("3_3", 38, 0, 20, 2,
            "Destroy the Uvrusidel Kingdom", 8, 200, false)

        );

        // Only this mission passes a tenth argument, which raises the opponent's starting gold
        // from 100 to 400.
        zone3Locations.Add(

            new LocationInfo("3_4", 39, 0, 30, 3,
            "The Xeyeagary Kingdom must fall!", 9, 200, false, 400)

        );

        zone3Locations.Add(

			new LocationInfo("3_5", 40, 0, 22, 4,
			"Obliterate the Ekraiccoburg Empire", 9, 200, false)

        );

        zone3Locations.Add(

			new LocationInfo("3_6", 41, 0, 23, 4,
			"Vanquish the Okathen Kingdom", 9, 200, false)

        );

        // The add order sets zone indices 0 to 3 and must match ZoneNames.
        LocationInfoList.Add(zone0Locations);
        LocationInfoList.Add(zone1Locations);
        LocationInfoList.Add(zone2Locations);
        LocationInfoList.Add(zone3Locations);

        _inited = true;
    }

    public static LocationInfo GetLocationInfo(int zone, int location)
    {
        // Indices follow LocationInfoList; for example zone 0 holds locations 0 to 6 and zone 2
        // holds 0 to 5.
        return LocationInfoList[zone][location];
    }

    /// <summary>
    /// Reads each mission's PlayerPrefs flag on every call; zone 0 with 0_0, 0_1 and 0_4 done gives
    /// 3.
    /// </summary>
    public static int GetStarsCount(int zone)
    {
        int result = 0;
        for (int i = 0; i < LocationInfoList[zone].Count; i++)
        {
            if (LocationInfoList[zone][i].IsCompleted)
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Equals the zone's mission count: 7, 7, 6 and 7 for zones 0 to 3.
    /// </summary>
    public static int GetStarsMax(int zone)
    {
        int result = 0;
        for (int i = 0; i < LocationInfoList[zone].Count; i++)
        {
            result++;
        }
        return result;
    }

    /// <summary>
    /// A locked zone locks every location in it; otherwise StarsToUnlock is compared with the
    /// zone's stars. Example: 0_3 needs 2, so it is locked with one mission done and open with two.
    /// </summary>
    public static bool GetIsLocationLocked(int zone, int location)
    {
        Debug.Log("IsZoneLocked " + zone + " = " + IsZoneLocked(zone));
        if (IsZoneLocked(zone))
        {
            return true;
        }
        bool result = true;
        int starsCollected = GetStarsCount(zone);
        if (LocationInfoList[zone][location].StarsToUnlock <= starsCollected)
        {
            result = false;
        }
        return result;
    }


    public static string GetObjectiveText(MissionObjective objective)
    {
		string result = string.Empty;
		
		string space = " ";
		if (Application.systemLanguage == SystemLanguage.Russian) {
			space = "　";
		}
		return result;
	}

    public static int MinStarsToUnlockNextZone(int currentZoneIndex)
    {
        return _minStarsToUnlockNextZone[currentZoneIndex];
    }

    /// <summary>
    /// Zone 0 never locks. For zone 2, the stars in zone 1 are compared with entry 2 of the table
    /// (5): 4 stars keep it locked and 5 open it.
    /// </summary>
    public static bool IsZoneLocked(int zoneIndex)
    {
        bool result = false;
        if (zoneIndex > 0)
        {
            int starsCollected = GetStarsCount(zoneIndex - 1);
            if (starsCollected < MinStarsToUnlockNextZone(zoneIndex))
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Return quantity of stars need to Unlock
    /// </summary>
    /// <param name="zoneIndex"></param>
    /// <returns></returns>
    public static int GetNeededStarsToUnlockZone(int zoneIndex) {
        // The _inited test keeps GetStarsCount away from lists that are not built yet, so the full
        // minimum is returned instead. Example: zone 1 with 3 stars in zone 0 needs 5 - 3 = 2;
        // once the zone is open the result is zero or below.
        int starsCollected = zoneIndex > 0 && _inited ? GetStarsCount(zoneIndex - 1) : 0;
        return MinStarsToUnlockNextZone(zoneIndex) - starsCollected;
    }

    public static bool IsZoneUnlockedNotificationShowed(int zoneIndex)
    {
        // The key is the constant followed by the zone index, e.g.
        // ZONE_UNLOCKED_NOTIFICATION_SHOWED2.
        return PlayerPrefsX.GetBool(ZONE_UNLOCKED_NOTIFICATION_SHOWED + zoneIndex, false);
    }

    public static void SetZoneUnlockedNotificationShowed(int zoneIndex)
    {
        PlayerPrefsX.SetBool(ZONE_UNLOCKED_NOTIFICATION_SHOWED + zoneIndex, true);
    }
}
