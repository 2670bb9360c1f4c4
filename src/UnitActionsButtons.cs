/*
 * Attack and defend tactic buttons that mirror GameModel.PlayerTactic. The selected button gets
 * the selected color, shows its circle and has its Button disabled, while the other stays
 * clickable. A press invokes GameModel's select event and then refreshes. The tactic-change event
 * also triggers a refresh, so tactic changes made elsewhere are shown too.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitActionsButtons : MonoBehaviour
{
	[SerializeField]
	private Color _colorSelected;

	[SerializeField]
	private Color _colorSelectable;

	[SerializeField]
	private Image _imageAttack;

	[SerializeField]
	private Image _imageDefense;

	[SerializeField]
	private Button _buttonAttack;

	[SerializeField]
	private Button _buttonDefnse;

	[SerializeField]
	private GameObject _circleAttack;

	[SerializeField]
	private GameObject _circleDefense;

	[SerializeField]
	private GameObject _showUnitActionsBackground;

	private void OnEnable()
	{
		GameModel.OnPlayerTacticChange += UpdateButtons;
	}

	private void OnDisable()
	{
		GameModel.OnPlayerTacticChange -= UpdateButtons;
	}

	private void Start()
	{
		// The dark backdrop behind the unit actions is shown only when the current location asks
		// for it.
		_showUnitActionsBackground.SetActive(GameModel.LocationInfo.ShowUnitActionsDarkBackground);
		UpdateButtons();
	}

	public void OnSelectAttack()
	{
		GameSounds.Instance.PlayButtonSound();
		GameModel.OnPlayerSelectAttackInvoke();
		UpdateButtons();
	}

	public void OnSelectDefense()
	{
		GameSounds.Instance.PlayButtonSound();
		GameModel.OnPlayerSelectDefenseInvoke();
		UpdateButtons();
	}

	public void UpdateButtons()
	{
		SetButton(GameModel.PlayerTactic == TacticTypes.Attack, _imageAttack, _buttonAttack, _circleAttack);
		SetButton(GameModel.PlayerTactic == TacticTypes.Defend, _imageDefense, _buttonDefnse, _circleDefense);
	}

	public void SetButton(bool isSelected, Image buttonImage, Button buttonButton, GameObject circleGO)
	{
		circleGO.SetActive(isSelected);
		if (isSelected)
		{
			buttonImage.color = _colorSelected;
			// Disabling the Button component rather than the GameObject keeps the button visible
			// but blocks a repeat press on the tactic already chosen.
			buttonButton.enabled = false;
		}
		else
		{
			buttonImage.color = _colorSelectable;
			buttonButton.enabled = true;
		}
	}
}
