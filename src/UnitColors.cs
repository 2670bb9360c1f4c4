/*
 * Applies team colors to a unit. Refresh picks the enemy or player color index from GameModel.
 * That index selects a shared material for every renderer and a light-saber sprite for every
 * sprite renderer. Refresh runs shortly after Start and again whenever a color is selected.
 */
using UnityEngine;

public class UnitColors : MonoBehaviour
{
	public bool IsEnemy;

	[SerializeField]
	private Renderer[] _renderers;

	[SerializeField]
	private SpriteRenderer[] _lazerSwordSpriteRenderers;

	private void Start()
	{
		Invoke("Refresh", 0.01f);
	}

	private void OnEnable()
	{
		ColorSelectController.OnColorSelected += Refresh;
	}

	private void OnDisable()
	{
		ColorSelectController.OnColorSelected -= Refresh;
	}

	private void Update()
	{
	}

	private void Refresh()
	{
		int colorIndex = 0;
		if (IsEnemy)
		{
			colorIndex = GameModel.EnemyUnitColor;
		}
		else
		{
			colorIndex = GameModel.PlayerColor;
		}
		// The color index must be valid for both MaterialsSettings lists, or the lookups throw.
		Material sharedMaterial = MaterialsSettings.Instance.Materials[colorIndex];
		for (int i = 0; i < _renderers.Length; i++)
		{
			// Assigning sharedMaterial swaps the asset reference rather than creating a
			// per-renderer material instance.
			_renderers[i].sharedMaterial = sharedMaterial;
		}
		Sprite sprite = MaterialsSettings.Instance.LightSaberSprites[colorIndex];
		for (int j = 0; j < _lazerSwordSpriteRenderers.Length; j++)
		{
			_lazerSwordSpriteRenderers[j].sprite = sprite;
		}
	}
}
