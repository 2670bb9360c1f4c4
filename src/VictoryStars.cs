/*
 * Shows a random number of stars, from one up to all of them. For example, with three stars,
 * Range(0, 3) picks the last shown index 0, 1 or 2, showing 1, 2 or 3 stars.
 */
using UnityEngine;

public class VictoryStars : MonoBehaviour
{
	[SerializeField]
	private GameObject[] _stars;

	private void Start()
	{
		int lastShownIndex = Random.Range(0, _stars.Length);
		for (int i = 0; i < _stars.Length; i++)
		{
			_stars[i].SetActive(false);
			if (i <= lastShownIndex)
			{
				_stars[i].SetActive(true);
			}
		}
	}

	private void Update()
	{
	}
}
