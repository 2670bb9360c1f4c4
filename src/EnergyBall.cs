/*
 * A homing projectile that picks a target once at start, flies toward it and damages a Character
 * when it arrives. Start searches GameModel.ZombieTargets or PlayerTargets depending on whether
 * SetIsEnemy was called. Update moves the ball 10 units per second toward a point 2 units above
 * the target. When the target is gone or 20 seconds have passed, it is removed through
 * NiceDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnergyBall : MonoBehaviour
{
    private float _timer;
    [SerializeField]
    private bool _isEnemy;

    private Transform currentTarget;

    private void Start()
    {
        findCurrentTarget();
    }

    /// <summary>
    /// Takes effect only if called before Start, because the target list is chosen only once there.
    /// </summary>
    public void SetIsEnemy()
    {
        _isEnemy = true;
    }

    /// <summary>
    /// Each particle system is unparented with its emission turned off and a DestroyAfterTime
    /// component added, so it outlives the ball while its particles already in flight finish.
    /// </summary>
    private void NiceDestroy()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        if (particleSystems.Length > 0)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                var particleEmission = particleSystems[i].emission;
                particleEmission.enabled = false;

                particleSystems[i].gameObject.AddComponent<DestroyAfterTime>();
                particleSystems[i].transform.parent = null;
            }
        }

        Destroy(this.gameObject);
    }

    void Update()
    {
        _timer += Time.deltaTime;

        // Destroy is deferred to the end of the frame, so the rest of Update still runs; the null
        // check below stops the ball from moving.
        if (currentTarget == null)
        {
            NiceDestroy();
        }

        // A 20-second lifetime cap applies even while the target still exists.
        if (_timer > 20)
        {
            NiceDestroy();
        }

        if (currentTarget != null)
        {
            Vector3 realTargetPos = currentTarget.position;
            realTargetPos.y += 2;

            // At 10 units per second and 60 fps, the ball moves about 0.17 units per frame.
            transform.position = Vector3.MoveTowards(transform.position, realTargetPos, 10 * Time.deltaTime);

            Character character = currentTarget.GetComponent<Character>();

            // Arrival means being within 0.2 units of the raised point. The integer Random.Range
            // excludes 7, so a hit removes 0 to 6 lives. This plain Destroy takes the particles
            // with the ball, unlike NiceDestroy.
            if (Vector3.Distance(this.transform.position, realTargetPos) < 0.2f)
            {
                if (character != null)
                {
                    character.lives -= UnityEngine.Random.Range(0, 7);
                }

                Destroy(this.gameObject);
            }
        }
    }

    private bool IsZombie()
    {
        return _isEnemy;
    }

    private void findCurrentTarget()
    {
        List<GameObject> targets;
        if (IsZombie())
        {
            targets = GameModel.ZombieTargets;
        }
        else
        {
            targets = GameModel.PlayerTargets;
        }

        // A candidate must be nearer than the best so far, and it replaces the current target only
        // if there is none yet or the current one is more than 2 units away. For example, targets
        // met at 5 and then 3 units end on the 3-unit one, but a first pick at 1.5 units is kept.
        // An empty list leaves no target, so the first Update destroys the ball.
        float shortestDist = Mathf.Infinity;
        foreach (GameObject target in targets)
        {

            if (target != null && Vector3.Distance(transform.position, target.transform.position) < shortestDist && target != null)
            {
                shortestDist = Vector3.Distance(transform.position, target.transform.position);
                if (!currentTarget || (currentTarget && (Vector3.Distance(transform.position, currentTarget.position) > 2.0f)))
                {
                    currentTarget = target.transform;
                }
            }
        }
    }
}
