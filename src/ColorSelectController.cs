/*
 * Runs the colour-choice screen: it publishes itself as Instance, stores a chosen index both
 * locally and in GameModel, and raises a static event so the buttons refresh. Once GameModel
 * records a colour as set, Start goes straight to loading Game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColorSelectController : MonoBehaviour {
	[SerializeField]
	private GameObject _loadingUI;
	public static ColorSelectController Instance;

	public delegate void UIEvent();
    public static event UIEvent OnColorSelected;

	public int SelectedColor;
	void Start()
	{
		Instance = this;
		_loadingUI.SetActive(false);
		if (GameModel.PlayerColorSet)
		{
			OnButtonNext(); //skip this scene
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnButtonNext()
	{
		SceneManager.LoadScene("Game");
		_loadingUI.SetActive(true);
		GameModel.PlayerColorSet = true;
	}

	public void OnSelectColor(int index)
	{
		SelectedColor = index;
		GameModel.PlayerColor = index;
		OnColorSelectedInvoke();
	}
	public static void OnColorSelectedInvoke()
    {
        // With no subscribers the event is null, so it is skipped.
        if (OnColorSelected != null)
            OnColorSelected();
    }
}
