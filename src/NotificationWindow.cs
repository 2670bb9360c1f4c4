/*
 * Shows a message by activating a window and setting its text; OnButtonOk hides the window, and
 * IsNotificationShowing reports whether it is active. Game time is never paused here.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NotificationWindow : MonoBehaviour {

    public static NotificationWindow Instance;

    [SerializeField]
    private TextMeshProUGUI _notificationText;

    [SerializeField]
    private GameObject _window;

    public void Start()
    {
        Instance = this;
        _window.SetActive(false);
    }

    public void ShowNotification(string text)
    {
        _window.SetActive(true);
        _notificationText.text = text;       
    }

    public bool IsNotificationShowing()
    {
        return _window.activeSelf;
    }

    public void OnButtonOk()
    {
        _window.SetActive(false);
    }

}
