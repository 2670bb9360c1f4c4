/*
 * Fires at a target after a short random delay by flashing its muzzle and spawning an explosion at
 * the target's position, tagged with the firing side. OnFire stores the target and side that
 * LateFire later reads, while SetTarget only steers the aiming component.
 */
using UnityEngine;

public class AdditionalTurret : MonoBehaviour
{
    [SerializeField]
    private AISmoothLookAT _aiLookAt;
    [SerializeField]
    private Transform _frontPoint;
    [SerializeField]
    private ParticleSystem _muzzleFlash;
    [SerializeField]
    private string _explosionPath = "Game/GrenadeExplosive2";
    
    private bool _isEnemy = false;
    private Transform _target;

    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void OnFire(Transform target, bool isEnemy)
    {
        _isEnemy = isEnemy;
        _target = target;
        // The string must match LateFire. A delay between 0 and 0.5 seconds staggers several
        // turrets firing together.
        Invoke("LateFire", UnityEngine.Random.value * 0.5f);
    }

    private void LateFire()
    {
        // The target may have been destroyed during the delay.
        if(_target == null)
        {
            return;
        }
        // Only turrets without an aiming component have the 30-unit range limit from the front
        // point.
        if (_aiLookAt == null)
        {
            if (Vector3.Distance(_target.position, _frontPoint.position) > 30)
            {
                return;
            }
        }
        _muzzleFlash.gameObject.SetActive(true);
        _muzzleFlash.Play();

        GameObject go = GameFactory.CreateGameObject(_explosionPath, _target.position, Quaternion.identity);
        Grenade grenade = go.GetComponent<Grenade>();
        // The side flag and detonation apply only if the spawned object carries a Grenade.
        if (grenade != null)
        {
            go.GetComponent<Grenade>().IsEnemy = _isEnemy;
            go.GetComponent<Grenade>().ExplodeL();
        }
    }

    public void SetTarget(Transform target)
    {
        if(_aiLookAt != null)
        {
            _aiLookAt.target = target;
        }
    }
}
