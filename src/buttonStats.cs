/*
 * The queue badge on a unit button. CharacterManager shows BuildQueueVisuals while the button's
 * unit type waits in the build queue and writes the count in BuildQueueText.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonStats : MonoBehaviour
{
	public GameObject BuildQueueVisuals;

	public Text BuildQueueText;
}
