/*
 * Fills the objectives panel with a location's mission text and a given icon, hides the
 * need-more-stars panel and plays the appear animation. Closing plays the close clip on the same
 * Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationObjectivesUIOnMapNew : MonoBehaviour
{
	[SerializeField]
	private Sprite _checkmarkOnSprite;

	[SerializeField]
	private Sprite _checkmarkOffSprite;

	[SerializeField]
	private Image _checkbox;

	[SerializeField]
	private Image _objectiveIcon;

	[SerializeField]
	private TMPro.TextMeshProUGUI _objectivesText;

	[SerializeField]
	private Animator _UIAnimator;

	[SerializeField]
	private GameObject _objectivesUI;

	[SerializeField]
	private GameObject _needMoreStarsUI;

	[SerializeField]
	private TMPro.TextMeshProUGUI _needMoreStarsText;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetNeedMoreStars(LocationInfo locationInfo, int activeZone)
	{
	}

	public void SetObjectives(LocationInfo locationInfo, int index, Sprite image)
	{
		_objectivesUI.SetActive(true);
		_needMoreStarsUI.SetActive(false);
		_objectivesText.text = locationInfo.MissionText;
		Debug.Log(locationInfo.MissionText.ToCharArray().Length);
		// The char array length equals the string length. A 31-character mission gets the smaller
		// 48 font size, and a 30-character one keeps 57.
		if (locationInfo.MissionText.ToCharArray().Length > 30)
		{
			_objectivesText.fontSize = 48f;
		}
		else
		{
			_objectivesText.fontSize = 57f;
		}
		_objectiveIcon.sprite = image;
		// Normalized time 0 restarts the appear clip from the start on every call.
		_UIAnimator.Play("ObjectivesUIAppear", 0, 0f);
	}

	public void CloseObjectives()
	{
		_UIAnimator.Play("ObjectivesUIClose", 0, 0f);
	}
}
