/*
 * Runs either an idle check or an attack check each frame. It widens the NavMeshAgent radius a
 * fixed delay after the character starts attacking, and restores the normal radius once the attack
 * stops; a widening still pending when the attack stops is dropped.
 */
using UnityEngine;
using UnityEngine.AI;
using System;

public class SetAgentRadiusOnAttack : MonoBehaviour {

    [SerializeField] private NavMeshAgent _agent;
    private Action _action;
    [SerializeField] private Character _character;

    [SerializeField] private float _radiusNormal = 1f;
    [SerializeField] private float _radiusAttack = 2f;
    [SerializeField] private float _delay = 0.5f;

    private void Start()
    {
        StartActionIdle();
    }

    private void Update()
    {
        _action.Invoke();
    }

    private void StartActionAttack()
    {
        _action = new Action(ActionAttack);
    }

    private void StartActionIdle()
    {
        // There is no null check here, so _agent must be assigned before Start runs.
        _agent.radius = _radiusNormal;
        _action = new Action(ActionIdle);
    }

    private void SetRadiusAttack()
    {
        if (_agent != null && _character.IsAttacking)
        {
            _agent.radius = _radiusAttack;
        }
    }

    private void ActionAttack()
    {
        if (_character.IsAttacking == false)
        {
            StartActionIdle();
        }
    } 

    private void ActionIdle()
    {
        if (_character.IsAttacking)
        {
            // The widening is scheduled once each time the attack begins, because the state
            // switches right after.
            Invoke("SetRadiusAttack", _delay);
            StartActionAttack();
        }        
    }
}
