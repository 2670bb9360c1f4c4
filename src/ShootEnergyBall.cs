/*
 * Spawns an energy ball prefab at this position about every two seconds and marks it as an enemy
 * ball when the owning character is tagged Enemy.
 */
using UnityEngine;

public class ShootEnergyBall : MonoBehaviour
{
    private float _timer = 0.0f;

    [SerializeField]
    private Character _character;

    [SerializeField]
    private string _name = "EnergyBall";

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        _timer += Time.deltaTime;

        // The timer resets to zero instead of subtracting two seconds, so time past the threshold
        // is dropped: at 60 fps a ball spawns about every 121 frames.
        if (_timer > 2.0f)
        {
            var energyBall = GameFactory.CreateGameObject("Game/" + _name, transform.position).GetComponent<EnergyBall>();

            // Side is taken from the character's tag at the moment the ball spawns, not from the
            // ball's own settings.
            if (_character.gameObject.tag == "Enemy")
            {
                energyBall.SetIsEnemy();
            }

            _timer = 0.0f;
        }
	}
}
