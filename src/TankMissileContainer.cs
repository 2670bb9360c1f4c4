/*
 * Holds one tank missile as a small state machine with two states, ready and empty, stored as the
 * _action delegate that Update calls each frame. A launch command spawns a missile, sets its owner
 * and pushes it forward. The container then stays empty for _timerMax seconds before it shows the
 * missile again and accepts the next launch.
 */
using UnityEngine;
using System;
using scrollinguvs;

public class TankMissileContainer : MonoBehaviour
{
    [SerializeField]
    private Renderer _stationaryMissileRenderer;

    [SerializeField]
    private Transform _launchPoint;

    [SerializeField]
    private GameObject _missilePrefab;

    [SerializeField]
    private Action _action;

    private float _timer = 0;

    [SerializeField]
    private GameObject _firingParticles;

    [SerializeField]
    private float _rendererDisableDelay;

    /// <summary>
    /// Reload time in seconds, which ActionMissileEmpty counts with _timer.
    /// </summary>
    [SerializeField]
    private float _timerMax = 80;

    [SerializeField]
    private int _force = 1700;

    /// <summary>
    /// Forward and downward parts of the push, in the launch point's local space.
    /// </summary>
    [SerializeField]
    private float _addForceHeight = -100;

    // Use this for initialization
    void Start()
    {
        _firingParticles.SetActive(false);

        StartActionMissileReady();
    }

    void StartActionMissileReady()
    {
        _action = ActionMissileReady;
        // Showing the resting missile again is what marks the reload as done.
        _stationaryMissileRenderer.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        _action();
    }

    void ActionMissileReady()
    {
    }

    void ActionMissileEmpty()
    {
        _timer += Time.deltaTime;

        if (_timer > _timerMax)
        {
            StartActionMissileReady();
        }
    }

    void LateDisableRenderer()
    {
        if (_stationaryMissileRenderer != null)
        {
            _stationaryMissileRenderer.enabled = false;
        }
    }

	public void LaunchMissileCommand(GameObject sender, Transform targetTransform)
    {
        // Launches are accepted only while ready; commands sent during the reload are ignored.
        if (_action == ActionMissileReady)
        {
            if (_rendererDisableDelay > 0)
            {
                // Invoke finds the method by its name string, so renaming LateDisableRenderer
                // would silently stop the delayed hide.
                Invoke("LateDisableRenderer", _rendererDisableDelay);
            }
            else
            {
                _stationaryMissileRenderer.enabled = false;
            }

            _timer = 0;
            _action = ActionMissileEmpty;

            _firingParticles.SetActive(true);

            // The missile is briefly parented here so that zero local Euler angles line it up with
            // this container's rotation.
            var missile = Instantiate(_missilePrefab, transform);

            missile.transform.parent = transform;
            missile.transform.position = _launchPoint.position;
            missile.transform.localEulerAngles = Vector3.zero;

            missile.GetComponent<Arrow>().arrowOwner = sender;

            // Unparenting after placement lets the missile fly freely instead of following the
            // tank.
            missile.transform.parent = null;

            // With the defaults, the local vector (0, -100, 1700) is turned into world space by
            // the launch point's rotation, giving a mostly forward push angled slightly down.
            var direction = _launchPoint.TransformDirection(0, _addForceHeight, _force);

            missile.GetComponent<Rigidbody>().AddForce(direction);
        }
    }
}
