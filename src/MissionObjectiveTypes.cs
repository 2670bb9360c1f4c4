/*
 * Names every mission objective kind, numbered from zero in listed order.
 */
using UnityEngine;

public enum MissionObjectiveTypes
{
	/// <summary>
	/// As the first entry, this is zero, so an unset field of this type reads as this objective.
	/// </summary>
	KillEnemyStickmen,
	KillBossZombies,
	KillSpikyZombies,
	KillExplodingZombies,
	FixTurrets,
	SurviveTime,
	CollectGold,
	TravelDistance,
	FinishInTime,
	SaveKittens,
	FinishWithHealth,
	CollectSupplies,
	KillWhiteZombies,
	KillDemonZombies,
	KillHellZombies,
	KillAlienZombies,
	KillDemonBossZombies,
	KillHellBossZombies,
	KillAlienBossZombies,
	DestroyAlienTurrets,
	DestroyZombieGlobs,
	DestroyHellSpheres,
	DestroyAlienSpheres,
	DestroyCars,
	DestroyTrees,
	DestroyDumpsters,
	KillYellowStickmen,
	KillBlueStickmen,
	KillBossWhite,
	KillBossRed,
	KillBossBlue,
	KillSailorStickmen,
	KillBossSailor,
	DestroyPostBox,
	KillRaiderStickmen,
	DestroyHay,
	KillBossOrc,
	KillOrcStickmen,
	CollectPhones,
	KillRedStickmen,
	KillWhiteStickmen,
	DestroyObelisks,
	KillCyberStickmen,
	KillBossCyber,
	KillCyberSpiders,
	KillCyberBulls,
	KillSingularities,
	DestroyCybercars,
	KillEnemyStickmanApocBots,
	KillEnemyStickmanApocRaiders,
	KillEnemyMutantSpider,
	/// <summary>
	/// Unity stores enum fields by their integer value, so only entries added after this one leave
	/// saved or inspector-set values pointing at the same objectives.
	/// </summary>
	KillStickmanApocRaiderBoss
}
