/*
 * A map button for one zone and location pair. On Start it reads the lock state from the registry,
 * deactivates its whole GameObject when locked, and otherwise shows its stars group. A press
 * reaches the map screen controller only while the zone is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationButtonNew : MonoBehaviour
{
	[SerializeField]
	private MapScreenController _mapScreenController;

	[SerializeField]
	private int _locationIndex;

	[SerializeField]
	private int _zoneIndex;

	[SerializeField]
	private Image _squareImage;

	[SerializeField]
	private GameObject _lockImage;

	[SerializeField]
	private GameObject _stars;

	[SerializeField]
	private Sprite _starFull;

	[SerializeField]
	private Sprite _starEmpty;

	[SerializeField]
	private Image[] _missionStars;

	private bool _isLocked = true;

	private void Start()
	{
		_mapScreenController = MapScreenController.Instance;
		Init();
	}

	private void Update()
	{
	}

	public void Init()
	{
		_isLocked = LocationMissionRegistry.GetIsLocationLocked(_zoneIndex, _locationIndex);
		SetLocationLocked(_isLocked);
	}

	public void OnPress()
	{
		if (!LocationMissionRegistry.IsZoneLocked(_zoneIndex))
		{
			_mapScreenController.OnPressLocationButton(_zoneIndex, _locationIndex);
		}
	}

	public void SetLocationLocked(bool isLocked)
	{
		// The lock icon is hidden in both cases, because a locked button vanishes entirely instead
		// of showing it.
		_lockImage.SetActive(false);
		_stars.SetActive(false);
		if (isLocked)
		{
			gameObject.SetActive(false);
		}
		else
		{
			_stars.SetActive(true);
		}
	}
}
