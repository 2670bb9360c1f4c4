/*
 * A colour swatch: pressing it sends its index to the controller. The controller's selection event
 * then makes every enabled swatch show its highlight only when the swatch matches.
 */
using UnityEngine;

public class ColorSelectButton : MonoBehaviour {

	[SerializeField]
	private int _index;
	[SerializeField]
	private GameObject _selectGraphic;

	void OnEnable () {
		ColorSelectController.OnColorSelected += Refresh;
	}

    void OnDisable()
    {
		ColorSelectController.OnColorSelected -= Refresh;
    }

    void Start()
    {
        // Delayed, since Instance is only assigned in the controller's Start.
        Invoke("Refresh", .01f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Refresh()
	{
		_selectGraphic.SetActive(ColorSelectController.Instance.SelectedColor == _index);
	}

	public void OnPress()
	{
		ColorSelectController.Instance.OnSelectColor(_index);
	}
}
