using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections.Generic;

public class BaseCharacter : MonoBehaviour {
	#region public properties
	public UnitTypes UnitType;
	public float lives;
	public bool _grenadeDeath;
	public float startLives;
	public bool IsTank = false;
	public bool IsAttacking;
	public NavMeshAgent agent;
	public List<GameObject> enemies;
	public GameObject health;
	public GameObject healthbar;
	public GameObject selectedObject;
	public float TankSize = 6f;
	public bool goingToClickedPos = false;
	public bool _isEnemy = false;
	public bool _isAlly = false;

	[SerializeField]
	public Transform currentTarget;
	[SerializeField]
	public Transform currentTargetTankNear;
	[SerializeField]
	public Transform currentTargetTankFar;
	private System.Action _action;
	#endregion


	#region protected properties
	protected float _distOpponent;
	protected float _distCover;
	#endregion


	#region base methods
	//-------- Here I provide conveniant base methods for universal inheritance by all children. 

	void Start () {
		startLives = lives;
		OnStart ();
	}

	public virtual void StartIdleAnimationAction(){
	}

	//This acts as a constructor at game start. Public acces enables unbiased initialization by any type of class. 
	//Half-Universal.
	public virtual void OnStart() {



	}



	// Update is called once per frame
	void Update () {
		OnUpdate ();
	}

	//This acts as a prefered Update method, whicht will endure even after a type changes. Public acces enables unbiased animation by any type of class. 
	//Half-Universal.
	public virtual void OnUpdate() 
	{
	
	}

	//Hook for children when the character is enabled
	public virtual void OnEnableBaseCharacter()
	{
		
	}

	//Hook for children when the character is disabled
	public virtual void OnDisableBaseCharacter()
	{
		
	}

	void OnEnable() 
	{
		OnEnableBaseCharacter();
	}

	void OnDisable() 
	{
		OnDisableBaseCharacter ();
	}

	public void GrenadeDamage(float amount)
	{
		lives -= amount;
		if (lives < 1f) {
			_grenadeDeath = true;
		}
		OnRecieveDamage ();
	}

	public void Damage (float amount) {
		lives -= amount;
		OnRecieveDamage();
	}

	public virtual void OnRecieveDamage()
	{
		
	}

	public void RestoreHealth () {
		lives += Random.Range(lives, startLives) + 10;
		if(lives > startLives)
		{
			lives = startLives;
		}

		UpdateHealthBar();
	}

	private void UpdateHealthBar()
	{
		if (lives!= startLives) {
			health.SetActive(true);

			Slider slider = healthbar.GetComponent<Slider>();
			slider.value = lives;

			if (slider != null) {
				if(IsEnemy() == true)
				{
					slider.fillRect.GetComponent<Image>().color = Color.red;
				}
				else
				{
					slider.fillRect.GetComponent<Image>().color = Color.cyan;
				}

			}
		}
	}

	public void SetIsEnemy()
	{
		_isEnemy = true;
	}
	public void SetIsAlly()
	{
		_isAlly = true;
	}
	public bool IsAlly()
	{
		return _isAlly;
	}
	public bool IsEnemy()
	{
		return _isEnemy;
	}

	public void findCurrentOpponent () {
		//Here it simply iterates through all opposing units and calculates the distance between them and this unit
		if(IsEnemy() == true)
		{
			enemies = GameModel.AllyAllUnits;
		}
		else
		{
			enemies = GameModel.EnemyAllUnits;
		}
		float distance = Mathf.Infinity;

		foreach (GameObject go in enemies) {
			if(go != null && Vector3.Distance(transform.position, go.transform.position) < distance && go != null)
			{
				distance = Vector3.Distance(transform.position, go.transform.position);
				if(currentTarget == null || (currentTarget != null && Vector3.Distance(transform.position, currentTarget.position) > 2f))
				{
					currentTarget = go.transform;
					_distOpponent = distance;
					SetNewOpponent(currentTarget);
				}
			}
		}
	}

	public void findCurrentOpponentTank () {
		//Here it simply iterates through all opposing units and calculates the distance between them and this unit
		if(IsEnemy() == true)
		{
			enemies = GameModel.AllyAllUnits;
		}
		else
		{
			enemies = GameModel.EnemyAllUnits;
		}
		float distance = Mathf.Infinity;
		float distanceNear = Mathf.Infinity;

		foreach (GameObject go in enemies) {
			if(go != null)
			{
				float dist = Vector3.Distance(transform.position, go.transform.position);
				if(dist < distance && go != null && dist > 15)
				{
					distance = Vector3.Distance(transform.position, go.transform.position);
					currentTargetTankFar = go.transform;
					SetNewOpponent(currentTargetTankFar);
				}
				else if(dist < distanceNear && go != null && dist < 15)
				{
					distanceNear = Vector3.Distance(transform.position, go.transform.position);
					currentTargetTankNear = go.transform;
				}
			}
		}
	}

	public void findCurrentOpponentEngie () {
		//Here it simply iterates through all opposing units and calculates the distance between them and this unit
		if(IsEnemy() == true)
		{
			enemies = GameModel.AllyAllUnits;
		}
		else
		{
			enemies = GameModel.EnemyAllUnits;
		}


		List<GameObject> friendlyUnits;
		if(IsEnemy() == false)
		{
			 friendlyUnits = GameModel.PlayerTanks;
		}
		else
		{
			friendlyUnits = GameModel.EnemyAllUnits;
		}

		float distance = Mathf.Infinity;
		
		foreach (GameObject go in friendlyUnits)
		{
			if(go != gameObject && go != null)
			{
				BaseCharacter tank = go.GetComponent<BaseCharacter>();
				if(tank.IsTank == true && tank.lives < tank.startLives && Vector3.Distance(transform.position, go.transform.position) < distance && go != null)
				{
					distance = Vector3.Distance(transform.position, go.transform.position);
					currentTarget = go.transform;
					_distOpponent = distance;
					SetNewOpponent(currentTarget);
				}
			}
		}

		if (currentTarget != null) {
			return;		
		}

		foreach (GameObject go in enemies) {
			if(go != null && Vector3.Distance(transform.position, go.transform.position) < distance && go != null)
			{
				distance = Vector3.Distance(transform.position, go.transform.position);
				if(currentTarget == null || (currentTarget != null && Vector3.Distance(transform.position, currentTarget.position) > 2f))
				{
					currentTarget = go.transform;
					_distOpponent = distance;
					SetNewOpponent(currentTarget);
				}
			}
		}
	}

	public void findCurrentOpponentMedic () {
		//Here it simply iterates through all opposing units and calculates the distance between them and this unit
		if(IsEnemy() == true)
		{
			enemies = GameModel.AllyAllUnits;
		}
		else
		{
			enemies = GameModel.EnemyAllUnits;
		}

		List<GameObject> friendlyUnits;
		if(IsEnemy() == false)
		{
			friendlyUnits = GameModel.AllyAllUnits;
		}
		else
		{
			friendlyUnits = GameModel.EnemyAllUnits;
		}
		
		float distance = Mathf.Infinity;
		
		foreach (GameObject go in friendlyUnits)
		{
			if(go != gameObject && go != null)
			{
				BaseCharacter unit = go.GetComponent<BaseCharacter>();
				if(unit.IsTank == false && unit.lives < unit.startLives && Vector3.Distance(transform.position, go.transform.position) < distance && go != null)
				{
					distance = Vector3.Distance(transform.position, go.transform.position);
					currentTarget = go.transform;
					_distOpponent = distance;
					SetNewOpponent(currentTarget);
				}
			}
		}
		
		if (currentTarget != null) {
			return;		
		}
		
		foreach (GameObject go in enemies) {
			if(go != null && Vector3.Distance(transform.position, go.transform.position) < distance && go != null)
			{
				distance = Vector3.Distance(transform.position, go.transform.position);
				if(currentTarget == null || (currentTarget != null && Vector3.Distance(transform.position, currentTarget.position) > 2f))
				{
					currentTarget = go.transform;
					_distOpponent = distance;
					SetNewOpponent(currentTarget);
				}
			}
		}
	}

	public virtual void SetNewOpponent(Transform opponentTransform)
	{
	}
	#endregion

}
