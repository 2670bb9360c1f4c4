/*
 * Modal message box: ShowNotification sets the text, freezes game time and opens the window, and
 * OnButtonOk restores time scale, hides the window and records the close time.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationUI : MonoBehaviour {

    public static NotificationUI Instance;

    [SerializeField]
    GameObject _window;

    [SerializeField]
    Text _text;

    public bool IsUIActive { get { return _window.activeSelf; } }

    void Start()
    {
        Instance = this;
        // Starts hidden, so IsUIActive reads false until a notification is shown.
        _window.SetActive(false);
    }

    void Update()
    {
    }

    public static float LastNotificationTime;

    public void ShowNotification(string text)
    {
        _text.text = text;
        Time.timeScale = 0;
        _window.SetActive(true);      
    }

    public void OnButtonOk()
    {
        Time.timeScale = 1;
        _window.SetActive(false);

        LastNotificationTime = Time.timeSinceLevelLoad;
    }

}
