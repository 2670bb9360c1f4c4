/*
 * A thrown charge that explodes when its timer passes _timerMax or it drops below height 2.7. On
 * exploding it spawns an effect prefab and plays a sound. It then scales damageMultiplier by the
 * player's troop count and deals fixed damage to every opposing unit within 12 units, heavier
 * against tanks. Finally it destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grenade : MonoBehaviour {

	[SerializeField]
	private string explosionPath = "Game/Explosion2";
	[SerializeField]
	private string explosionPathAir = "Game/Explosion2Air";
	[SerializeField]
	private string explosionPathL = "Game/Explosion3";
	private float _timer;
	[SerializeField]
	private float _timerMax = 1.3f;
	[SerializeField]
	private bool _extraTankDamage;
	public bool IsEnemy;
	[SerializeField]
	public float damageMultiplier = 1f;
	[SerializeField]
	private bool _playExplSound = true;

	private void Start () {
	
	}

	private void Update () {
		_timer+=Time.deltaTime;
		if (_timer > _timerMax || transform.position.y < 2.7f) {
			// Checked after ExplodeL has run, so a grenade above 4.5 uses the air effect even when
			// ExplodeL chose the large one.
			if (transform.position.y > 4.5f) {
				explosionPath = explosionPathAir;
			}
			GameFactory.CreateGameObject(explosionPath,transform.position,Quaternion.identity);
			if (_playExplSound) {
				GameSounds.Instance.PlayExplosion();
			} else {
				GameSounds.Instance.PlayRifleSound(WeaponTypes.MP5K);
			}

			List<GameObject> allUnits;
			if (IsEnemy) {
				allUnits = GameModel.PlayerAllUnits;
			} else {
				allUnits = GameModel.EnemyAllUnits;
			}
			// Both branches read the player's troop count, and the factors compound: an enemy
			// grenade with a count below both thresholds gets 0.25 x 0.15 = 0.0375.
			if (IsEnemy) {
				if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA) {
					damageMultiplier *= 0.25f;
				}
				if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB) {
					damageMultiplier *= 0.15f;
				}
				if (GameModel.PlayerTroops.Count > GameModel.MinTroopsCountMany) {
					damageMultiplier *= 3f;
				}
			} else {
				if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA) {
					damageMultiplier *= 1.5f;
				}
				if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB) {
					damageMultiplier *= 2.5f;
				}
			}

			foreach (GameObject go in allUnits) {
				if (go != null && Vector3.Distance(transform.position,go.transform.position) < 12 && go != null) {
					BaseCharacter bc = go.gameObject.GetComponent<BaseCharacter>();
					if (bc != null) {
						if (IsEnemy) {
							if (bc.IsTank) {
								bc.GrenadeDamage(21.1f*damageMultiplier);
							} else {
								bc.GrenadeDamage(1.1f*damageMultiplier);
							}
						} else {
							if (bc.IsTank) {
								bc.GrenadeDamage(20.1f*damageMultiplier);
							} else {
								bc.GrenadeDamage(2.1f*damageMultiplier);
							}
						}
					}
				}
			}
			Destroy(gameObject);
		}
	}
	public void Explode() {
		_timer = _timerMax;
	}
	public void ExplodeL() {
		explosionPath = explosionPathL;
		// Any value above _timerMax makes the next Update explode; with the default of 1.3, 10
		// does.
		_timer = 10;
	}
}
