/*
 * Once at start, locks a tab button when GameModel.Level is below _neededLevel: the button becomes
 * non-interactable and its child images and texts are faded to 30% white.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableTabOnLevel : MonoBehaviour
{
    [SerializeField]
    private int _neededLevel;

    void Start()
    {
        if(GameModel.Level < _neededLevel)
        {
            GetComponent<Button>().interactable = false;

            //disable all children
            Image[] childrenImages = GetComponentsInChildren<Image>();
            // GetComponentsInChildren also returns this object's own Image, which the check below
            // skips.
            for (int i = 0; i < childrenImages.Length; i++)
            {
                if (childrenImages[i].transform != this.transform) //now we don't gray out the button since it's picture is already gray
                {
                    childrenImages[i].color = new Color(1, 1, 1, 0.3f);
                }
            }

            Text[] childrenTexts = GetComponentsInChildren<Text>();
            for (int i = 0; i < childrenTexts.Length; i++)
            {
                // Each text colour is replaced outright with white at 30% alpha, so its original
                // colour is lost.
                childrenTexts[i].color = new Color(1, 1, 1, 0.3f);
            }
        }
    }

    void Update()
    {
    }
}
