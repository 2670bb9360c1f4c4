/*
 * Runs a projectile that explodes on touching a non-owner trigger, on dropping below
 * _floorExplodeHeight, or after 10 s. Each explosion frees the trail particles, spawns a hit
 * effect, applies splash damage to the opposing side's units and plays a sound. Splash damage
 * scales with the player's troop count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrow : MonoBehaviour
{
	[HideInInspector]
	public GameObject arrowOwner;

	[SerializeField]
	private bool _destroyOnEnemyCollision;

	[SerializeField]
	private GameObject _hitFx;

    [SerializeField]
    private GameObject _hitFxInAir;

    /// <summary>
    /// Set by CreateFX. Once true, later triggers are ignored and no second effect is spawned.
    /// </summary>
    bool _createdFX;

    [SerializeField]
    private GameObject _detachableParticles;

	[SerializeField]
	private bool _splashDamage;

    [SerializeField]
    float _splashDamageRadius = 20;
    [SerializeField]
    float _splashDamageAmount = 20;
    [SerializeField]
    float _floorExplodeHeight = 2.7f;
    [SerializeField]

    float _baseDamage = 1;

    public bool IsEnemy;
	/// <summary>
	/// Level time at spawn, used for the 10-second fuse.
	/// </summary>
	float _createTime;

	private void Start ()
	{
		_createTime = Time.timeSinceLevelLoad;
	}

	private void Update ()
	{

        // Floor or fuse: explode and destroy even without a collision.
        if(transform.position.y < _floorExplodeHeight || Time.timeSinceLevelLoad>(_createTime + 10)) {
            DetachParticles();
            CreateFX();
            CauseSplashDamage();
            Destroy(gameObject);
            GameSounds.Instance.PlayExplosion();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!_createdFX)
        {

            // A unit tagged Enemy or Tank stops the projectile. Depending on
            // _destroyOnEnemyCollision, the projectile is then destroyed or parented to the unit
            // it hit, without this script, so that neither the fuse nor the floor explodes it again.
            if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Tank")
            {
                if (other.gameObject != arrowOwner)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().isKinematic = true;

                    DetachParticles();
                    CauseSplashDamage();
                    CreateFX();
                    if (_destroyOnEnemyCollision)
                    {
                        Destroy(gameObject);
                    }
                    else
                    {
                        transform.parent = other.gameObject.transform;
                        Destroy(this);
                    }
                    GameSounds.Instance.PlayExplosion();
                }
            }
            else
            {
                // Any other non-owner collider explodes and destroys it.
                if (other.gameObject != arrowOwner)
                {
                    DetachParticles();
                    CreateFX();
                    CauseSplashDamage();
                    Destroy(gameObject);
                    GameSounds.Instance.PlayExplosion();
                }
            
            }
        }
    }


	/// <summary>
	/// Unparents the trail so it outlives the projectile and adds DestroyAfterTime to it. Stops
	/// emission on every child system so existing particles fade out instead of new ones appearing.
	/// </summary>
	private void DetachParticles ()
	{
		if (_detachableParticles != null)
		{
			_detachableParticles.transform.parent = null;
			_detachableParticles.AddComponent<DestroyAfterTime>();
			ParticleSystem[] particleSystems = _detachableParticles.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < particleSystems.Length; i++) {
				var emission = particleSystems[i].emission;
				emission.enabled=false;
			}
			
		}
	}

	private void CreateFX ()
	{
        

        // Above 4.5 units the air effect is used when one is set; otherwise the ground effect is
        // used, if any.
        if (transform.position.y > 4.5 && _hitFxInAir != null && !_createdFX)
        {
            Instantiate(_hitFxInAir, transform.position, Quaternion.identity);
            _createdFX = true;
        }
        else if (_hitFx != null && !_createdFX)
		{

			Instantiate(_hitFx, transform.position, Quaternion.identity);
			_createdFX = true;
		}
	}

	private void CauseSplashDamage ()
	{
		if (!_splashDamage)
		{
			return;
		}

		List<GameObject> opposingUnits;

		if (IsEnemy)
		{
			opposingUnits = GameModel.PlayerAllUnits;
		}
		else
		{
			opposingUnits = GameModel.EnemyAllUnits;
		}

        // Multipliers stack. For an enemy shot with the player's troop count below both
        // MinTroopsCountA and MinTroopsCountB, damage is 1 × 0.25 × 0.15 = 0.0375. For the
        // player's shot in the same case it is 1 × 2.5 × 4.5 = 11.25. Both branches read
        // PlayerTroops.
        float damage = _baseDamage;

        if (IsEnemy)
        {
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
            {
                damage *= 0.25f;
            }
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
            {
                damage *= 0.15f;
            }
            if (GameModel.PlayerTroops.Count > GameModel.MinTroopsCountMany)
            {
                damage *= 3;
            }
        }
        else
        {
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountA)
            {
                damage *= 2.5f;
            }
            if (GameModel.PlayerTroops.Count < GameModel.MinTroopsCountB)
            {
                damage *= 4.5f;
            }
        }

        foreach (GameObject obj in opposingUnits)
        {
            if (obj != null)
            {
                if (Vector3.Distance(transform.position, obj.transform.position) < _splashDamageRadius)
                {
                    BaseCharacter chr = obj.GetComponent<BaseCharacter>();
                    
                    if (chr != null)
                    {
                        if (chr.IsTank)
                        {
                            // Tanks lose a whole number from 6 to 13 times the scaled damage,
                            // because the int overload of Range excludes its maximum.
                            chr.lives -= UnityEngine.Random.Range(6, 14) * damage;
                        }
                        else
                        {
                            // Other units ignore the multiplier and lose up to 30% of
                            // _splashDamageAmount, at most 6 with the default of 20.
                            chr.lives -= _splashDamageAmount * UnityEngine.Random.value * 0.3f;
                        }
                    }
                }
            }
        }


	}
}
