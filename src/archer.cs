/*
 * The shooter part of an infantry unit. Character lets it shoot while attacking (ArcherCanShoot)
 * and asks it for the muzzle particles and for grenades; ShootArrowAnimationEvent passes on the
 * shoot and stop events of the attack animation. Each arrow flies from _shootPoint at the
 * character's target, owned by the character and carrying its side. The damage itself is dealt by
 * Character, so the arrow is only seen (unless its prefab sets splash damage).
 */
using UnityEngine;

public class archer : MonoBehaviour
{
	public bool ArcherCanShoot;

	[SerializeField]
	private Character _character;

	[SerializeField]
	private GameObject _arrowPrefab;

	[SerializeField]
	private Transform _shootPoint;

	[SerializeField]
	private float _arrowSpeed = 60f;

	[SerializeField]
	private GameObject _grenadePrefab;

	[SerializeField]
	private ParticleSystem[] _shootParticles;

	public void ShootVisualArrow()
	{
		if (!ArcherCanShoot || _character.currentTarget == null)
		{
			return;
		}

		// Flies level at the target, so it doesn't drop below the arrow's floor height on the way.
		Vector3 targetPoint = _character.currentTarget.position;
		targetPoint.y = _shootPoint.position.y;

		GameObject arrow = Instantiate(_arrowPrefab, _shootPoint.position, Quaternion.identity);
		arrow.transform.LookAt(targetPoint);

		Arrow arrowComp = arrow.GetComponent<Arrow>();
		arrowComp.arrowOwner = _character.gameObject;
		arrowComp.IsEnemy = _character.IsEnemy();

		arrow.GetComponent<Rigidbody>().velocity = arrow.transform.forward * _arrowSpeed;
	}

	public void ForceShootParticles()
	{
		for (int i = 0; i < _shootParticles.Length; i++)
		{
			_shootParticles[i].Play();
		}
	}

	public void ForceStopShooting()
	{
		ArcherCanShoot = false;
		for (int i = 0; i < _shootParticles.Length; i++)
		{
			_shootParticles[i].Stop();
		}
	}

	/// <summary>
	/// No arrows while throwing: the grenade leaves _shootPoint on an arc that reaches the target in
	/// a second, and explodes on landing or when its fuse runs out. Character lets the archer shoot
	/// again when it next starts shooting.
	/// </summary>
	public void StartActionThrowGrenade()
	{
		ArcherCanShoot = false;
		if (_character.currentTarget == null)
		{
			return;
		}

		float flightTime = 1f;
		GameObject grenade = Instantiate(_grenadePrefab, _shootPoint.position, Quaternion.identity);
		grenade.GetComponent<Grenade>().IsEnemy = _character.IsEnemy();
		grenade.GetComponent<Rigidbody>().velocity = (_character.currentTarget.position - _shootPoint.position) / flightTime - Physics.gravity * (flightTime / 2f);
	}
}
