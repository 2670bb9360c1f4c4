/*
 * Init finds every active ObstaclesGenerator on this object or its children and initializes each
 * in turn.
 */
using UnityEngine;

public class ObstacleGeneratorRoot : MonoBehaviour {

	public BackgroundTypes BackgroundType;

	public void Init()
	{
		ObstaclesGenerator[] generators = GetComponentsInChildren<ObstaclesGenerator> ();

		for (int i = 0; i < generators.Length; i++) {
			generators [i].Init ();
		}
	}

}
