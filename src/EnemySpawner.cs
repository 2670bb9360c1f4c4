/*
 * Runs the computer opponent: Start resets the shared static Gold and Instance and signals a
 * defensive stance through GameModel, then Update counts down a spawn timer and, once it runs out,
 * buys troops while gold remains and calls an attack when the player has enough targets and the
 * interval has passed. Each troop is of a random type from _unitTypes, adds _timerBuildAddMin to
 * _timerBuildAddMax seconds to the timer, is flagged as an enemy, doubled in size, parented under
 * one object and registered with GameModel.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    [SerializeField]
    UnitTypes[] _unitTypes;

    [SerializeField]
    GameObject _spawnPos;


    [SerializeField] float _timerBuildAddMin = 7;
    [SerializeField] float _timerBuildAddMax = 14;

    [SerializeField] int _minGoldMiners = 4;

    [SerializeField] float _additionalGoldMinerChance;




    GameObject enemyParent;
    int currentSpawnPosition;
    /// <summary>
    /// Static, so other scripts share one gold total; Start sets it to the mission's opponent start gold.
    /// </summary>
    public static float Gold = 0;


    int _enemyIndex = 0;

    float _timerToSpawn = 0;

    [SerializeField]
    int _attackInterval = 25;
    float _lastAttackTime = 0;
    /// <summary>
    /// Attacking needs strictly more player targets than this, so at least 4.
    /// </summary>
    int _neededTroopsToAttack = 3;
    public static EnemySpawner Instance;

    UnitInfo _currentUnitInfo;
    void Awake()
    {
        enemyParent = new GameObject("Enemies");
        if (_spawnPos == null)
        {
            _spawnPos = GameObject.FindGameObjectWithTag("Enemy spawn position");
        }


    }
	// Use this for initialization
	void Start ()
    {
        currentSpawnPosition = 0;
        Gold = GameModel.LocationInfo.OpponentStartGold;
        Instance = this;

        GameModel.OnOpponentSelectDefenseInvoke();

        if (_additionalGoldMinerChance == 0)
        {
            _additionalGoldMinerChance = .8f;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        _timerToSpawn -= Time.deltaTime;
		
        if (_timerToSpawn < 0)
        {
            if (Gold > 0)
            {
                SpawnUnit();
            }

            // With the default 25-second interval, an attack at 30 s blocks the next one until 55
            // s after level load.
            if (GameModel.PlayerTargets.Count > _neededTroopsToAttack && Time.timeSinceLevelLoad > _lastAttackTime + _attackInterval)
            {
                Debug.Log("A.I. Attack~!!");
                GameModel.OnOpponentSelectAttackInvoke();
                _lastAttackTime = Time.timeSinceLevelLoad;
            }
        }
	}

    public void SpawnUnit()
    {
        _currentUnitInfo = UnitsRegistry.UnitsInfo[_unitTypes[Random.Range(0, _unitTypes.Length)]];
        // Deducted before spawning, so Gold may drop below zero; Update only checks that it is
        // above zero.
        Gold -= _currentUnitInfo.TroopCosts;
        _timerToSpawn += Random.Range(_timerBuildAddMin, _timerBuildAddMax);

        GameObject unit = Resources.Load(_currentUnitInfo.PrefabPath) as GameObject;

        GameObject currentTroop = Instantiate(unit,
                                          _spawnPos.transform.position,
                                          _spawnPos.transform.rotation);

        Character c = currentTroop.GetComponent <Character>();
        c.SetIsEnemy();
        UnitColors colors = currentTroop.GetComponent<UnitColors>();
        if (colors != null)
        {
            colors.IsEnemy = true;
        }
        float scaleFactor = 2f;
        currentTroop.transform.localScale = new Vector3(currentTroop.transform.localScale.x * scaleFactor, currentTroop.transform.localScale.y * scaleFactor, currentTroop.transform.localScale.z * scaleFactor);
        currentTroop.transform.parent = enemyParent.transform;

        GameModel.AddZombieTroop(currentTroop.transform);
        GameModel.AddEnemyTroop(currentTroop.transform);
    }
}// END CALSS EnemySpawner
