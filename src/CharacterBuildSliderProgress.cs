/*
 * Copies CharacterManager's CurrentBuildProgress into a UI slider every frame; the Slider clamps
 * values that fall outside its range.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterBuildSliderProgress : MonoBehaviour
{
    [SerializeField]
    private Slider _slider;

    private void Update()
    {
        _slider.value = CharacterManager.Instance.CurrentBuildProgress;
    }
}
