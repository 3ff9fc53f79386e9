using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A seat's objects on the table: card places, turn timer, animations and chip anchors.
/// </summary>
public class PlayerAvatar : MonoBehaviour
{
    [Header("Cards")]
    public List<Transform> positions = new List<Transform>();

    [Header("Timer")]
    public Image timeSlider;
    public Image internalFill;

    [Header("Animations")]
    public DOTLocalScaleBy scaleToPlay;
    public DOTLocalScaleBy scaleToFold;
    public DOTCanvasGroupAlpha alphaTo;

    [Header("Bets")]
    public GameObject FichaStart;
    public GameObject FichaDest;
    public Text playerBetText;

    public void ResetTimeSlider()
    {
        timeSlider.fillAmount = 0;
        internalFill.fillAmount = 0;
    }
}
