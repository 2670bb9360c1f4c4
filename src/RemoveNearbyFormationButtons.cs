/*
 * Hides formation buttons close to this object when it starts, then removes only this component a
 * tenth of a second later, leaving the GameObject in place.
 */
using UnityEngine;

public class RemoveNearbyFormationButtons : MonoBehaviour 
{
    private void Start()
    {
        Invoke("LateDestroy", 0.1f);

        if (FormationButtonsVisuals.Instance != null)
        {
            for (int i = 0; i < FormationButtonsVisuals.Instance.Buttons.Count; i++)
            {
                if (FormationButtonsVisuals.Instance.Buttons[i] != null)
                {
                    // A button is hidden only if it is within 10 units overall and also under 8
                    // units away along z.
                    if (Vector3.Distance(transform.position, FormationButtonsVisuals.Instance.Buttons[i].transform.position) < 10f)
                    {
                        if (Mathf.Abs((transform.position - FormationButtonsVisuals.Instance.Buttons[i].transform.position).z) < 8f)
                        {
                            FormationButtonsVisuals.Instance.Buttons[i].SetActive(false);
                        }                    
                    }
                }
            }
        }
    }

    private void Update()
    {
        
    }

    private void LateDestroy()
    {
        Destroy(this);
    }
}
