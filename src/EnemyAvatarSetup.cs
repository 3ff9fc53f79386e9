/*
 * In Awake, which runs before any Start, empties both the slider image and its internal fill when
 * setSliderToZero is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAvatarSetup : MonoBehaviour
{
    [Header("Slider")]
    public bool setSliderToZero;

    public Image slider;
    public Image internalFill;

    void Awake()
    {
        if (setSliderToZero)
        {
            slider.fillAmount = 0;
            internalFill.fillAmount = 0;
        }
    }
}
