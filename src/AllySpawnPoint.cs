/*
 * Clears the enemy troop lists and raises the opponent's defense-selection event. Shortly after
 * the scene starts, spawns one troop tank at the position of its first child.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AllySpawnPoint : MonoBehaviour
{

    [SerializeField]
    UnitTypes _unitType;

    int _neededTroopsToAttack = 3;
    float _lastAttackTime;

    UnitInfo _currentUnitInfo;

    public static float Gold = 0;

    int _unitsSpawnedCount;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

        //just for restore oponent Tanks count list if after last battle tank death not registered
        GameModel.EnemyGoldCollectors = new List<Transform>();
        GameModel.EnemyTroops = new List<Transform>();


        GameModel.OnOpponentSelectDefenseInvoke();
        Invoke("SpawnUnit", UnityEngine.Random.value * 0.1f);
    }


    /// <summary>
    /// Needs at least one child transform. The spawned Character is flagged as a troop and an ally,
    /// registered as one, and given the turret AI.
    /// </summary>
    public void SpawnUnit()
    {
        GameObject firstChild = transform.GetChild(0).gameObject;
        Vector3 spawnPos = firstChild.transform.position;

        GameObject tank = (GameObject)Instantiate(Resources.Load("Enemy/AITank/AISmallTankV3TROOP_2"), spawnPos, transform.rotation);

        Character ch = tank.GetComponent<Character>();
        ch.IsTroop = true;
        ch.SetIsAlly();
        GameModel.AddAllyTroop(tank.transform);
        ch.SetAI("Turret");
    }
}
