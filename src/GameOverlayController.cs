/*
 * Holds the scene's move buttons, the bar behind them and the bet overlay behind a static Instance
 * set in Awake, so gameplay code can show or hide them. Each method either toggles objects or
 * rewrites the pay button's label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's move buttons, the bar behind them and the bet overlay.
/// </summary>
public class GameOverlayController : MonoBehaviour
{
    public static GameOverlayController Instance;

    public BetSlider betSlider;

    [Header("Buttons")]
    public GameObject foldButton;
    public GameObject checkButton;
    public GameObject payButton;
    public GameObject betButton;
    public Text payButtonText;
    public string payLabel = "Pagar";

    [Header("Overlays")]
    public GameObject blackBar;
    public GameObject betOverlay;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Covers the four move buttons only; the black bar and the bet overlay have their own toggles.
    /// </summary>
    public void ToggleAllButtons(bool value)
    {
        foldButton.SetActive(value);
        checkButton.SetActive(value);
        payButton.SetActive(value);
        betButton.SetActive(value);
    }

    public void ToggleCheckButton(bool value)
    {
        checkButton.SetActive(value);
    }

    public void TogglePayButton(bool value)
    {
        payButton.SetActive(value);
    }

    public void ToggleBlackBar(bool value)
    {
        blackBar.SetActive(value);
    }

    public void ToggleBetOverlay(bool value)
    {
        betOverlay.SetActive(value);
    }

    public void SetPayButtonValue(int value)
    {
        // The label is payLabel, a space and the amount, so 50 gives "Pagar 50".
        payButtonText.text = payLabel + " " + value;
    }

    public void ResetPayButton()
    {
        payButtonText.text = payLabel;
    }
}
