/*
 * Switches between two mutually exclusive panels, objectives or need-more-stars, and plays their
 * appear and close animations on one Animator.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocationObjectivesUIOnMap : MonoBehaviour
{
	[SerializeField]
	private Sprite _starOn;

	[SerializeField]
	private Sprite _starOff;

	[SerializeField]
	private Image[] _stars;

	[SerializeField]
	private TextMeshProUGUI _objectivesText;

	[SerializeField]
	private Animator _UIAnimator;

	[SerializeField]
	private GameObject _objectivesUI;

	[SerializeField]
	private GameObject _needMoreStarsUI;

	[SerializeField]
	private TextMeshProUGUI _needMoreStarsText;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetNeedMoreStars(LocationInfo locationInfo, int activeZone)
	{
		_objectivesUI.SetActive(false);
		_needMoreStarsUI.SetActive(true);
		// Layer 0 with normalized time 0 restarts the clip from its first frame, even if it is
		// already playing, so repeated calls replay the appear animation.
		_UIAnimator.Play("ObjectivesUIAppear", 0, 0f);
	}

	public void SetObjectives(LocationInfo locationInfo)
	{
		_objectivesUI.SetActive(true);
		_needMoreStarsUI.SetActive(false);
		_UIAnimator.Play("ObjectivesUIAppear", 0, 0f);
	}

	public void CloseObjectives()
	{
		_UIAnimator.Play("ObjectivesUIClose", 0, 0f);
	}
}
