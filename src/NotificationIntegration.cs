/// <summary>
/// Logs the title and main text, then passes only the main text to NotificationUI.Instance.
/// </summary>
public class NotificationIntegration
{


    public static void ShowNotification(string title, string mainText, string buttonText)
    {

        UnityEngine.Debug.Log("SHOW NOTIFICATION " + title + " |" + mainText);
        NotificationUI.Instance.ShowNotification(mainText);
    }

}
