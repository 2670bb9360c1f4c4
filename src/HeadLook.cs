/*
 * Once the controller's one-second flag is set, each frame sets flipX when the agent's destination
 * x is at or right of this object.
 */
using UnityEngine;

public class HeadLook : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.AI.NavMeshAgent _agent;

    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    void Start()
    {
    }

    void Update()
    {
        if (GameController.Instance.Game1SecPassed)
        {
            _spriteRenderer.flipX = !(_agent.destination.x < transform.position.x);
        }
    }
}
