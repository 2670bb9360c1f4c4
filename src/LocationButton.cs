/*
 * A map button for one zone and location pair. Init asks LocationMissionRegistry whether the
 * location is locked. A locked button deactivates itself, and a completed one swaps its square to
 * the full star sprite. A press is ignored while the whole zone is locked. Otherwise it moves the
 * map's selection circle onto the button and passes the indices and mission image to the map
 * screen controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationButton : MonoBehaviour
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
	private Sprite _imageMission;

	[SerializeField]
	private Sprite _starFull;

	[SerializeField]
	private Sprite _starEmpty;

	private bool _isLocked = true;

	private void Start()
	{
		// This must run before Init, because SetLocationLocked may replace the square's sprite
		// with the star, and the mission image would then be the star.
		_imageMission = _squareImage.sprite;
		_mapScreenController = MapScreenController.Instance;
		Init();
	}

	private void Update()
	{
	}

	public void Init()
	{
		_isLocked = LocationMissionRegistry.GetIsLocationLocked(_zoneIndex, _locationIndex);
		Debug.Log(gameObject.name + " Button Init _zoneIndex = " + _zoneIndex + ", _locationIndex = " + _locationIndex + " isLocked = " + _isLocked);
		SetLocationLocked(_isLocked);
	}

	public void OnPress()
	{
		if (LocationMissionRegistry.IsZoneLocked(_zoneIndex))
		{
			return;
		}
		GameModel.OnPressMissionInvoke();
		GameModel.EnemyHouseSprite = _imageMission;
		// The shared selection circle is placed at this button's world position, so only the last
		// pressed button is marked.
		MapScreenController.Instance.SelectCircle.position = transform.position;
		_mapScreenController.OnPressLocationButtonNewUI(_zoneIndex, _locationIndex, _imageMission);
	}

	public void SetLocationLocked(bool isLocked)
	{
		if (isLocked)
		{
			gameObject.SetActive(false);
		}
		else if (LocationMissionRegistry.LocationInfoList[_zoneIndex][_locationIndex].IsCompleted)
		{
			_squareImage.sprite = _starFull;
		}
	}
}
