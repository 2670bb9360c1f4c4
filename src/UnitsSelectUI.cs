/*
 * Locks unit buttons by level when the scene starts. _unitUnlockLevel is read at the same index as
 * _unitsButtons and must be at least as long. Unlocked buttons are activated. Locked ones lose
 * their Button component, get the locked sprite at half alpha and hide their price.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitsSelectUI : MonoBehaviour
{
	[SerializeField]
	private GameObject[] _unitsSelect;

	[SerializeField]
	private GameObject[] _unitsButtons;

	public static UnitsSelectUI Instance;

	[SerializeField]
	private Sprite _lockedSprite;

	[SerializeField]
	private int[] _unitUnlockLevel;

	private void Start()
	{
		Instance = this;
		for (int i = 0; i < _unitsButtons.Length; i++)
		{
			// For example, at level 4 a button with unlock level 5 stays locked, and from level 5
			// on it is shown.
			if (GameModel.Level >= _unitUnlockLevel[i])
			{
				_unitsButtons[i].gameObject.SetActive(true);
				continue;
			}
			Object.Destroy(_unitsButtons[i].GetComponent<Button>());
			_unitsButtons[i].GetComponent<Image>().sprite = _lockedSprite;
			_unitsButtons[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			_unitsButtons[i].GetComponent<ButtonSelectCharacter>().DisablePrice();
		}
		if (GameModel.Level < 10)
		{
			// Below level 10, buttons 8 and 9 are hidden whatever the unlock table says, so the
			// array needs at least ten entries.
			_unitsButtons[8].SetActive(false);
			_unitsButtons[9].SetActive(false);
		}
	}

	public void DisableAllSelectUI()
	{
		for (int i = 0; i < _unitsSelect.Length; i++)
		{
			_unitsSelect[i].gameObject.SetActive(false);
		}
	}
}
