/*
 * On Start, hides every ship in the list and then shows exactly one of them, picked at random.
 */
using UnityEngine;

public class SpaceshipVisuals : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] _ships;

	// Use this for initialization
	void Start () 
    {
	    for (int i = 0; i < _ships.Length; i++)
        {
            _ships[i].SetActive(false);
        }

        // _ships needs at least one entry for this pick to be valid.
        int index = Random.Range(0, _ships.Length);

        _ships[index].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
