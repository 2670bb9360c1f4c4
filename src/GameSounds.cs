/*
 * Routes game events to serialized audio sources and sound groups, reached through the static
 * Instance set in Start. Most methods pass straight through to one SoundsGroup, along with a pitch
 * or world position when the caller gives one. Gun shots choose a group by weapon type and get a
 * random pitch. Attack sounds and grenade bounces each compare against a timer based on time since
 * level load, so calls that come too soon after the last accepted one are dropped. Instance is
 * null until Start has run.
 */
using UnityEngine;

public class GameSounds : MonoBehaviour {

	/// <summary>
	/// Stays null until this component's Start runs; if several GameSounds exist, the last one to
	/// start is the one kept.
	/// </summary>
	public static GameSounds Instance;

	[SerializeField] AudioSource _buttonSound;
	[SerializeField] AudioSource _robotReadySound;
	[SerializeField] SoundsGroup _soldierReadySound;
	[SerializeField] SoundsGroup _cyberReadySound;
	[SerializeField] AudioSource _goblinReadySound;
	[SerializeField] AudioSource _wizardReadySound;
	[SerializeField] SoundsGroup _winSounds;
	[SerializeField] SoundsGroup _swordSounds;
	[SerializeField] SoundsGroup _splatSounds;
	[SerializeField] SoundsGroup _battleStartSound;
	[SerializeField] SoundsGroup _rifleSounds;
	[SerializeField] SoundsGroup _lazerRifleounds;
	[SerializeField] SoundsGroup[] _attackSounds;

	[SerializeField] SoundsGroup _pistolASounds;
	[SerializeField] SoundsGroup _pistolBSounds;
	[SerializeField] SoundsGroup _AK47Sounds;
	[SerializeField] SoundsGroup _AKSUSounds;
	[SerializeField] SoundsGroup _M249Sounds;
	[SerializeField] SoundsGroup _MAC10Sounds;
	[SerializeField] SoundsGroup _MP5KSounds;
	[SerializeField] SoundsGroup _ShotgunASounds;
	[SerializeField] SoundsGroup _ShotgunBSounds;
	[SerializeField] SoundsGroup _SVDSounds;
	[SerializeField] SoundsGroup _M4Sounds;
	[SerializeField] SoundsGroup _grenadeSounds;
	[SerializeField] SoundsGroup _explosion;
	[SerializeField] SoundsGroup _rocketLaunch;
	[SerializeField] SoundsGroup _dryFire;
	[SerializeField] SoundsGroup _reload;
	[SerializeField] SoundsGroup _sniperRifle;

	[SerializeField]SoundsGroup _treeBreakSounds;

	/// <summary>
	/// Both timers hold Time.timeSinceLevelLoad values. Starting at zero means the first attack
	/// sound can play once 0.03 s of the level has passed.
	/// </summary>
	float _lastAttackSoundTime		= 0f;
	float _lastgrenadeBounceTime 	= 0;
	void Start(){
		Instance = this;

	}

	public void PlayButtonSound(){
		_buttonSound.Play ();
	}
	public void BattleStartSound( float pitch ){
		_battleStartSound.PlayRandomSound(pitch);
	}

	public void PlayAttackSound(int groupIndex, float pitch){

		// Drops calls within 0.03 s of the last accepted one: with the last at 1.00, a call at
		// 1.02 is skipped and one at 1.04 plays. A groupIndex of -1 plays nothing and leaves the
		// timer as it is. Any other index must lie within _attackSounds.
		if (Time.timeSinceLevelLoad > _lastAttackSoundTime + 0.03f   &&  groupIndex != -1) {
			_attackSounds [groupIndex].PlayRandomSound (pitch);
			_lastAttackSoundTime = Time.timeSinceLevelLoad;
		}
	}

	public void PlayGrenadeBounce(){
		// Bounces within 0.23 s of the last played bounce are skipped, so repeated contacts do not
		// stack.
		if( Time.timeSinceLevelLoad > _lastgrenadeBounceTime + 0.23f){
			_grenadeSounds.PlayRandomSound ();
			_lastgrenadeBounceTime = Time.timeSinceLevelLoad;
		}
	}

	public void PlaySoldierReadySound( float pitch ){

		_soldierReadySound.PlayRandomSound(pitch);
	}
	public void PlayCyberReadySound( float pitch ){
		
		_cyberReadySound.PlayRandomSound(pitch);
	}
	public void PlayRifleSound( WeaponTypes weaponTypes ){
		// This check only moves the timer it shares with PlayAttackSound. A shot therefore holds
		// back the next attack sound for 0.03 s, while the shot itself always plays.
		if (Time.timeSinceLevelLoad > _lastAttackSoundTime + 0.03f) {
			
			_lastAttackSoundTime = Time.timeSinceLevelLoad;
		}

		// Each case uses a pitch from 0.7 to 1.2; for example, Random.value 0.5 gives 0.7 + 0.25 =
		// 0.95. A weapon type with no case plays nothing.
		switch( weaponTypes ){
		case WeaponTypes.AK47 :
			_AK47Sounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.PistolA :
			_pistolASounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.PistolB :
			_pistolBSounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.ASKU :
			_AKSUSounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.M249 :
			_M249Sounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.MAC10 :
			_MAC10Sounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.MP5K :
			_MP5KSounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.ShotgunA :
			_ShotgunASounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.ShotgunB :
			_ShotgunBSounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.SVD :
			_SVDSounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;
		case WeaponTypes.M4 :
			_M4Sounds.PlayRandomSound (0.7f + Random.value * 0.5f);
			break;


		}
	}
	public void PlayLazerRifleSound(){
		// Uses the same 0.7 to 1.2 pitch spread as gun shots, with no throttling.
		_lazerRifleounds.PlayRandomSound (0.7f + Random.value * 0.5f);
	}

	public void PlayRobotReadySound(){
		_robotReadySound.Play();
	}
	public void PlayGoblinReadySound(){
		_goblinReadySound.Play ();
	}
	public void PlayWizardReadySound(){
		_wizardReadySound.Play ();
	}
	public void PlayVictorySound(){
		_winSounds.PlayRandomSound();
	}
	public void PlaySwordSounds( Vector3 soundPos ){
		// Passes the world position to the group's positional overload.
		_swordSounds.PlayRandomSound ( soundPos);
	}
	public void PlaySplatSounds( Vector3 soundPos ){
		_splatSounds.PlayRandomSound ( soundPos);
	}
	

	/// <summary>
	/// This method and the ones below it play with the group's default pitch and are never
	/// throttled.
	/// </summary>
	public void PlayExplosion(){
		_explosion.PlayRandomSound ();
	}

	public void PlayRocketLaunch(){
		_rocketLaunch.PlayRandomSound ();
	}
	public void PlayDryFireSound(){
		_dryFire.PlayRandomSound ();
	}
	public void PlayReload(){
		_reload.PlayRandomSound ();
	}
	public void PlaySniperRifleSound(){
		_sniperRifle.PlayRandomSound ();
	}

	public void PlayTreeBreakSounds(){
		_treeBreakSounds.PlayRandomSound ();
	}
}
