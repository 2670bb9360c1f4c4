/*
 * Holds an inspector-assigned array of location buttons; its Start and Update do nothing.
 */
using UnityEngine;

public class MapZoneButtons : MonoBehaviour
{
    [SerializeField] private LocationButton[] _locationButtons;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}
