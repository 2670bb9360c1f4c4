/*
 * Unit selection tabs. Each SetTab* method first clears every panel and new-tab marker through
 * DisableUI, then shows one panel, so only that panel stays visible. On levels 3, 5 and 10, Start
 * marks the pistol, projectile or rifle tab as new if GameModel has not yet recorded that level's
 * marker. It then records it so the marker appears once.
 */
using UnityEngine;

public class UnitsSelectTabs : MonoBehaviour
{
	[SerializeField]
	private GameObject _unitsMelee;

	[SerializeField]
	private GameObject _unitsPistol;

	[SerializeField]
	private GameObject _unitsProjectile;

	[SerializeField]
	private GameObject _unitsRifle;

	[SerializeField]
	private GameObject _unitsMisc;

	[SerializeField]
	private GameObject _squareNewTabProjectile;

	[SerializeField]
	private GameObject _squareNewTabRifle;

	[SerializeField]
	private GameObject _squareNewTabPistol;

	private void DisableUI()
	{
		// Clearing the markers here means that pressing any tab also removes the new-tab
		// highlight.
		_squareNewTabProjectile.SetActive(false);
		_squareNewTabRifle.SetActive(false);
		_squareNewTabPistol.SetActive(false);
		_unitsMelee.SetActive(false);
		_unitsProjectile.SetActive(false);
		_unitsRifle.SetActive(false);
		_unitsPistol.SetActive(false);
		_unitsMisc.SetActive(false);
	}

	private void Start()
	{
		// This must come before the markers are shown, because its DisableUI call would hide them
		// again.
		SetTabMelee();
		if (!GameModel.IsTabSquareShown(GameModel.Level))
		{
			if (GameModel.Level == 3)
			{
				_squareNewTabPistol.SetActive(true);
				GameModel.SetTabSquareShown(GameModel.Level);
			}
			if (GameModel.Level == 5)
			{
				_squareNewTabProjectile.SetActive(true);
				GameModel.SetTabSquareShown(GameModel.Level);
			}
			if (GameModel.Level == 10)
			{
				_squareNewTabRifle.SetActive(true);
				GameModel.SetTabSquareShown(GameModel.Level);
			}
		}
	}

	public void SetTabMelee()
	{
		DisableUI();
		_unitsMelee.SetActive(true);
	}

	public void SetTabPistol()
	{
		DisableUI();
		_unitsPistol.SetActive(true);
	}

	public void SetTabProjectile()
	{
		DisableUI();
		_unitsProjectile.SetActive(true);
	}

	public void SetTabRifle()
	{
		DisableUI();
		_unitsRifle.SetActive(true);
	}

	public void SetTabMisc()
	{
		DisableUI();
		_unitsMisc.SetActive(true);
	}
}
