/*
 * A world-space grid cell that, when clicked, asks FormationButtonsVisuals to spawn a character at
 * its position, unless the click is blocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FormationButton : MonoBehaviour
{
    private int _xIndex;
    private int _yIndex;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Init(int xIndex, int yIndex)
    {
        _xIndex = xIndex;
        _yIndex = yIndex;
    }

    private void OnMouseDown()
    {
        float y = Input.mousePosition.y;
        float height = Screen.height;
        float realHeight = y / height;

        // Clicks are ignored over UI, while the privacy policy or a notification is open, or in
        // the bottom or top 15% of the screen; on a 1000-pixel-tall screen, clicks below y 150 or
        // above y 850 are dropped.
        if (EventSystem.current.IsPointerOverGameObject() || PrivacyPolicy.Instance.IsPolicyActive() || NotificationUI.Instance.IsUIActive || realHeight < 0.15f || realHeight > 0.85f)
        {
            return;
        }

        FormationButtonsVisuals.Instance.OnPressButton(this.transform);
    }
}
