/*
 * Moves a launched soldier through three timed phases. Each phase is an Action held in _action and
 * run from Update: a 3-second upward push with particles on, a 1-second fall with particles off,
 * then a braked descent that drifts forward. When the body drops below 4 units or the descent
 * lasts over 5 seconds, it spawns the soldier prefab, registers it with the side chosen by
 * IsEnemy, and destroys itself.
 */
using UnityEngine;
using System;

public class SoldierEjecting : MonoBehaviour 
{
    [SerializeField] private Rigidbody _rigidbody;
    private Action _action;
    private float _timer = 0f;

    [SerializeField] private GameObject _flame;
    [SerializeField] private ParticleSystem[] _particles;

    [SerializeField] private GameObject _soldierprefab;
    public bool IsEnemy;

    private void Start()
    {
        // The random yaw sets the direction in which the local forward force of the landing phase
        // pushes.
        transform.Rotate(0f, UnityEngine.Random.Range(0, 360), 0f);
        _action = new Action(ActionFlyUp);
        SetParticlesEnabled(true);
    }

    private void Update()
    {
        _action.Invoke();      
    }

    // слетает
    private void ActionFlyUp()
    {
        _timer += Time.deltaTime;
        // The force is scaled by frame time, so at 60 fps each frame adds about 167 units of
        // upward force.
        _rigidbody.AddForce(new Vector3(0f, 10000f * Time.deltaTime, 0f));

        // переходим к фазе падения через 3 секунды
        if (_timer > 3f)
        {
            _timer = 0f;
            SetParticlesEnabled(false);
            _action = new Action(ActionFlyDown);
        }
    }

    // фаза сразу после взлета
    private void ActionFlyDown()
    {
        _timer += Time.deltaTime;
                
        if (_timer > 1f)
        {
            _timer = 0f;
            _action = new Action(ActionLanding);
            SetParticlesEnabled(true);
        }
    }

    // приземляется
    private void ActionLanding()
    {
        _rigidbody.AddRelativeForce(new Vector3(0f, 8000f * Time.deltaTime, 3000f * Time.deltaTime));
        _timer += Time.deltaTime;

        // когда высота падения 4м или прошло 5 секунд спавним солдата и удаляем
        if (_rigidbody.position.y < 4f || _timer > 5f)
        {
            Vector3 spawnPosition = _rigidbody.position;
            // The spawn height is fixed at 3, no matter where the descent ended.
            spawnPosition.y = 3f;

            var soldier = Instantiate(_soldierprefab, spawnPosition, Quaternion.identity);

			if (IsEnemy) 
			{
				GameModel.AddEnemyTroop(soldier.transform);
			}
			else
			{
				GameModel.AddPlayerTroop(soldier.transform);
			}

            Destroy(gameObject);
        }
    }

    private void SetParticlesEnabled(bool isEnabled)
    {
        for (int  i = 0; i < _particles.Length; i++)
        {
            var emmision = _particles[i].emission;
            emmision.enabled = isEnabled;
        }
    }

}
