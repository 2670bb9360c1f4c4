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
		_squareNewTabProjectile.SetActive(value: false);
		_squareNewTabRifle.SetActive(value: false);
		_squareNewTabPistol.SetActive(value: false);
		_unitsMelee.SetActive(value: false);
		_unitsProjectile.SetActive(value: false);
		_unitsRifle.SetActive(value: false);
		_unitsPistol.SetActive(value: false);
		_unitsMisc.SetActive(value: false);
	}

	private void Start()
	{
		SetTabMelee();
		if (!GameModel.IsTabSquareShown(GameModel.Level))
		{
			if (GameModel.Level == 3)
			{
				_squareNewTabPistol.SetActive(value: true);
				GameModel.SetTabSquareShown(GameModel.Level);
			}
			if (GameModel.Level == 5)
			{
				_squareNewTabProjectile.SetActive(value: true);
				GameModel.SetTabSquareShown(GameModel.Level);
			}
			if (GameModel.Level == 10)
			{
				_squareNewTabRifle.SetActive(value: true);
				GameModel.SetTabSquareShown(GameModel.Level);
			}
		}
	}

	public void SetTabMelee()
	{
		DisableUI();
		_unitsMelee.SetActive(value: true);
	}

	public void SetTabPistol()
	{
		DisableUI();
		_unitsPistol.SetActive(value: true);
	}

	public void SetTabProjectile()
	{
		DisableUI();
		_unitsProjectile.SetActive(value: true);
	}

	public void SetTabRifle()
	{
		DisableUI();
		_unitsRifle.SetActive(value: true);
	}

	public void SetTabMisc()
	{
		DisableUI();
		_unitsMisc.SetActive(value: true);
	}
}
