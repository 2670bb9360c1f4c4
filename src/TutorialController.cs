/*
 * Runs the first-level tutorial as a chain of steps. Each Start* method shows its arrows and text
 * and assigns _tutorialAction, which Update calls every frame to poll for completion. When a step
 * completes, it resets to NoAction and schedules the next Start* method through Invoke. The steps
 * are: swipe to the enemy castle and back, train two gold miners, train three soldiers, then
 * attack. The last step ends when GameModel raises OnPlayerAttackStart. The chain starts only when
 * the location index and the level are both 0; otherwise the action stays NoAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
	[SerializeField]
	private Text _tutorialText;

	[SerializeField]
	private GameObject _castleIcons;

	[SerializeField]
	private GameObject _tutorialTextPanel;

	[SerializeField]
	private GameObject _arrowGoldMiner;

	[SerializeField]
	private GameObject _arrowSoldier;

	[SerializeField]
	private Action _tutorialAction;

	[SerializeField]
	private GameObject _gameUI;

	/// <summary>
	/// This is set on reaching the enemy castle, after which the swipe step waits for the camera to
	/// return to the player castle.
	/// </summary>
	private bool _needToSwipeBack;

	[SerializeField]
	private GameObject _arrowSwipeR;

	[SerializeField]
	private GameObject _arrowSwipeL;

	/// <summary>
	/// These counters are static, so Start zeroes them for each scene. Otherwise counts left over
	/// from an earlier play would satisfy the training checks at once.
	/// </summary>
	public static int TrainedGoldMiners = 0;

	public static int TrainedSoldiers = 0;

	[SerializeField]
	private GameObject _unitActions;

	[SerializeField]
	private GameObject _arrowAttack;

	private void OnEnable()
	{
		if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
		{
			// OnDisable uses the same condition, so subscribe and unsubscribe pair up as long as
			// the location and level have not changed in between.
			GameModel.OnPlayerAttackStart += RecieveCommandAttack;
		}
	}

	private void OnDisable()
	{
		if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
		{
			GameModel.OnPlayerAttackStart -= RecieveCommandAttack;
		}
	}

	private void Start()
	{
		TrainedGoldMiners = 0;
		TrainedSoldiers = 0;
		StartNoAction();
		if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
		{
			// The game UI is turned off at 0.1 s and again at 1.6 s, just after the swipe step
			// begins at 1.5 s. It stays hidden until the gold-miner step reactivates it.
			Invoke("TurnOffGameUI", 0.1f);
			Invoke("TurnOffGameUI", 1.6f);
			Invoke("StartActionTutorialSwipeLR", 1.5f);
			_unitActions.SetActive(false);
		}
	}

	private void Update()
	{
		// This is never null here, because Start calls StartNoAction before any Update.
		_tutorialAction();
	}

	private void DisableAllTutorials()
	{
		HideTutorialText();
		_castleIcons.SetActive(false);
		_arrowSoldier.SetActive(false);
		_arrowGoldMiner.SetActive(false);
		_arrowSwipeR.SetActive(false);
		_arrowSwipeL.SetActive(false);
		_arrowAttack.SetActive(false);
	}

	private void SetTutorialText(string text)
	{
		_tutorialText.text = text;
		_tutorialTextPanel.SetActive(true);
	}

	private void HideTutorialText()
	{
		_tutorialTextPanel.SetActive(false);
	}

	private void StartNoAction()
	{
		_tutorialAction = NoAction;
		DisableAllTutorials();
	}

	private void NoAction()
	{
	}

	private void StartActionTutorialSwipeLR()
	{
		_arrowSwipeR.SetActive(true);
		_arrowSwipeL.SetActive(false);
		_tutorialAction = ActionTutorialSwipeLR;
		SetTutorialText("Swipe!");
		_castleIcons.SetActive(true);
	}

	private void TurnOffGameUI()
	{
		_gameUI.SetActive(false);
	}

	private void ActionTutorialSwipeLR()
	{
		if (_needToSwipeBack)
		{
			// This is the second phase: back near the player castle, the step ends and the
			// gold-miner step follows one second later.
			if (Inertia.Instance.CameraNearPlayerCastle())
			{
				StartNoAction();
				Invoke("StartActionBuildGoldMiner", 1f);
			}
		}
		else if (Inertia.Instance.CameraNearEnemyCastle())
		{
			_needToSwipeBack = true;
			// This guard swaps the arrows and text only on the first frame near the enemy castle,
			// not on every frame.
			if (!_arrowSwipeL.activeSelf)
			{
				_arrowSwipeR.SetActive(false);
				_arrowSwipeL.SetActive(true);
				SetTutorialText("Swipe!");
			}
		}
	}

	private void StartActionBuildGoldMiner()
	{
		_arrowGoldMiner.SetActive(true);
		_gameUI.SetActive(true);
		_tutorialAction = ActionBuildGoldMiner;
		SetTutorialText("Train 2 Gold Miners");
	}

	private void ActionBuildGoldMiner()
	{
		// More than 1 means at least two miners, matching the "Train 2" text. Likewise, more than
		// 2 soldiers below means at least three.
		if (TrainedGoldMiners > 1)
		{
			StartNoAction();
			Invoke("StartActionBuildSoldiers", 1f);
		}
	}

	private void StartActionBuildSoldiers()
	{
		_arrowSoldier.SetActive(true);
		_gameUI.SetActive(true);
		_tutorialAction = ActionBuildSoldiers;
		SetTutorialText("Train 3 Soldiers");
	}

	private void ActionBuildSoldiers()
	{
		if (TrainedSoldiers > 2)
		{
			StartNoAction();
			// The unit action buttons return at 26 s, one second before the attack prompt appears
			// at 27 s.
			Invoke("EnableUnitActions", 26f);
			Invoke("StartActionAttack", 27f);
		}
	}

	private void EnableUnitActions()
	{
		_unitActions.SetActive(true);
	}

	private void StartActionAttack()
	{
		_tutorialAction = ActionAttack;
		_arrowAttack.SetActive(true);
	}

	private void ActionAttack()
	{
	}

	private void RecieveCommandAttack()
	{
		// Delegate equality compares target and method, so an attack ends the tutorial only while
		// the attack step is active. Attacks at other times are ignored.
		if (_tutorialAction == ActionAttack)
		{
			StartNoAction();
		}
	}
}
