/*
 * Shortly after start, opens the Android review prompt with localized title and message.
 */
using UnityEngine;

public class Review : MonoBehaviour
{
    private float _timer;
    private bool _showedAskForReview;
    
    void Start ()
    {
        // Invoke runs the prompt 0.01 seconds later instead of directly from Start.
        Invoke("AskForReview", 0.01f);
    }

    private void AskForReview()
    {
        Prime31.EtceteraAndroid.askForReview( 2, 1, 1, Language.Get("REVIEW_HELLO"), Language.Get("REVIEW_TEXT_GOOGLE"), false );
    }
}
