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
			_stars[i].SetActive(value: false);
			if (i <= lastShownIndex)
			{
				_stars[i].SetActive(value: true);
			}
		}
	}

	private void Update()
	{
	}
}
