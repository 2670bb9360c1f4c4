/*
 * Mirrors the object to face its agent's destination, with scale x set to 1 when the destination
 * lies left and -1 otherwise, only while Game1SecPassed holds.
 */
using UnityEngine;

public class GameObjectLookLR : MonoBehaviour
{
	[SerializeField]
	private UnityEngine.AI.NavMeshAgent _agent;

	private void Start()
	{

	}

	private void Update()
	{
		if (GameController.Instance.Game1SecPassed)
		{
			bool moveLeft = _agent.destination.x < transform.position.x ? true : false;

			Vector3 scale = Vector3.one;
			if (moveLeft)
			{
				scale.x = 1f;
			}
			else
			{
				scale.x = -1f;
			}
			transform.localScale = scale;
		}
	}
}
