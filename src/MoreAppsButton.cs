/*
 * Decides at scene start whether to show a promotion button with a random sprite, and on press
 * opens the URL at the same index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MoreAppsButton : MonoBehaviour
{
    public static MoreAppsButton Instance = null;

    [SerializeField] private GameObject _buttonGO;

    public static int _levelLoadCounter;
    [SerializeField] private Image _image;
    [SerializeField] private Sprite[] _sprites;
    [SerializeField] private string[] _urls;
    int _index;


    private void Start()
    {
        _levelLoadCounter++;
        // The static counter spans scene loads: the button shows only from the fourth Start on,
        // above level 4, with a 40% chance (Random.value above 0.6).
        if (_levelLoadCounter > 3 && GameModel.Level > 4 && UnityEngine.Random.value > 0.6f)
        {
            _index = UnityEngine.Random.Range(0, _sprites.Length);
            _image.sprite = _sprites[_index];
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        // Set even when the object was just deactivated.
        Instance = this;
    }

    public void OnPressMoreApps()
    {
        Application.OpenURL(_urls[_index]);
        AnalyticsIntegration.LogEvent("OPEN MOREAPPS " + _urls[_index]);

    }

    public void SetButtonActive(bool isActive)
    {
        _buttonGO.SetActive(isActive);
    }
}
