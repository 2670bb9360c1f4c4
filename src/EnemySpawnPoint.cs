/*
 * Places enemy troops at this spawn point when a match starts. Start notifies GameModel, then
 * schedules SpawnUnit through Invoke with random delays under 0.1 seconds, adding calls by level
 * band on random rolls. Each call loads a random unit prefab, offsets it by the count of troops
 * already spawned, marks it as an enemy and registers its transform with GameModel.
 */
using UnityEngine;

public class EnemySpawnPoint : MonoBehaviour
{
    [SerializeField]
    private UnitTypes _unitType;

    private float _lastAttackTime;
    private UnitInfo _currentUnitInfo;
    private int _unitsSpawnedCount;
    private int _neededTroopsToAttack = 3;
    public static float Gold = 0;
    void Awake()
	{
	}

    private void Start()
    {
        GameModel.OnOpponentSelectDefenseInvoke();

        Invoke("SpawnUnit", Random.value * 0.1f);

        // An extra troop spawns when the roll beats Level * 0.004, so the odds fall as the level
        // rises: at level 60 the threshold is 0.24, about a 76% chance. Bands stack, so levels 71
        // to 99 roll three times.
        if (GameModel.Level > 20 && GameModel.Level < 100)
        {
            var chanceMoreUnits = Random.value;
            var levelChance = GameModel.Level * 0.004f;
            Debug.Log($"ChanceMoreUnits = {chanceMoreUnits} , levelChance = {levelChance}");

            if (chanceMoreUnits > levelChance)
            {
                Invoke("SpawnUnit", Random.value * 0.1f);
                Debug.Log($"SpawnAdditionalUnit");
            }
        }


        if (GameModel.Level > 50 && GameModel.Level < 100)
            {
                var chanceMoreUnits = Random.value;
                var levelChance = GameModel.Level * 0.004f;
                Debug.Log($"ChanceMoreUnits = {chanceMoreUnits} , levelChance = {levelChance}");

                if (chanceMoreUnits > levelChance)
                {
                    Invoke("SpawnUnit", Random.value * 0.1f);
                    Debug.Log($"SpawnAdditionalUnit");
                }
            }
            

        if (GameModel.Level > 70 && GameModel.Level < 100)
            {
                var chanceMoreUnits = Random.value;
                var levelChance = GameModel.Level * 0.004f;
                Debug.Log($"ChanceMoreUnits = {chanceMoreUnits} , levelChance = {levelChance}");

                if (chanceMoreUnits > levelChance)
                {
                    Invoke("SpawnUnit", Random.value * 0.1f);
                    Invoke("SpawnUnit", Random.value * 0.1f);
                    Debug.Log($"SpawnAdditionalUnit");
                }
            }

        // Above level 100 the roll is doubled against Level * 0.007: at level 150 that is 1.05, so
        // a raw roll above 0.525 wins. Level 100 itself matches no band.
        if (GameModel.Level > 100)
        {
            var chanceMoreUnits = Random.value * 2;
            var levelChance = GameModel.Level * 0.007f;
            Debug.Log($"ChanceMoreUnits = {chanceMoreUnits} , levelChance = {levelChance}");

            if (chanceMoreUnits > levelChance)
            {
                Invoke("SpawnUnit", Random.value * 0.1f);
                Invoke("SpawnUnit", Random.value * 0.1f);
                Debug.Log($"SpawnAdditionalUnit");
            }

        }

        if (GameModel.Level > 100)
        {
            var chanceMoreUnits = Random.value * 2;
            var levelChance = GameModel.Level * 0.007f;
            Debug.Log($"ChanceMoreUnits = {chanceMoreUnits} , levelChance = {levelChance}");

            if (chanceMoreUnits > levelChance)
            {
                Invoke("SpawnUnit", Random.value * 0.1f);
                Invoke("SpawnUnit", Random.value * 0.1f);
                Debug.Log($"SpawnAdditionalUnit");
            }

        }




    }

    public void SpawnUnit()
    {
        // _unitType is overwritten below, so only a call made while it is still None can remove
        // the spawn point, with a 30% chance.
        if (_unitType == UnitTypes.None && Random.value > 0.7f)
        {
            Destroy(gameObject);
            return;
        }

        _unitType = UnitsRegistry.GetRandomUnit();
        var enemyUnit = Resources.Load($"Units/{_unitType.ToString()}") as GameObject;

        var rndPosition = transform.position;

        // The first troop lands on the spawn point; the third (count 2) lands 60 to 258 world
        // units away on each axis, as Random.Range with ints excludes 130.
        rndPosition.x += _unitsSpawnedCount * Random.Range(30, 130);
        rndPosition.z += _unitsSpawnedCount * Random.Range(30, 130);

        // A missing prefab returns before the count increments, so the next troop reuses this
        // offset multiplier.
        if (enemyUnit == null)
            return;

        var newUnit = Instantiate(enemyUnit, rndPosition, transform.rotation);

        var unitScript = newUnit.GetComponent<BaseCharacter>();
        unitScript.SetIsEnemy();

        newUnit.gameObject.name = "Enemy" +_unitType.ToString() + GameModel.PlayerTargets.Count;
        newUnit.gameObject.tag = "Enemy";

        var enemyColors = newUnit.GetComponent<UnitColors>();
        if (enemyColors != null)
        {
            enemyColors.IsEnemy = true;
        }

        GameModel.AddEnemyTroop(newUnit.transform);

        _unitsSpawnedCount++;
    }
}
