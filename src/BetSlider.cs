/*
 * Maps a 0–1 slider onto a bet between MinValue and MaxValue and broadcasts the result through
 * GameEvents, where BetController stores it as its current bet.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BetSlider : MonoBehaviour {

    public Text betValue;
    public Slider slider;

    public Text maxText, minTExt;
    public int sliderPreviousVal;

    float MinValue, MaxValue;

	void Start ()
    {
        SetupSlider();
        OnChange(0);
	}

    void SetupSlider()
    {
        slider.minValue = 0;
        slider.maxValue = 1;

        MinValue = GlobalConfigs.MinimumBet;
        MaxValue = GlobalConfigs.StartingMoney;

        betValue.text = GlobalConfigs.MinimumBet.ToString();
        slider.value = 0;



        OnChange(0);
    }

    public void SetupSlider(int minValue, int maxValue)
    {
        MinValue = minValue;
        MaxValue = maxValue;
        slider.minValue = 0;
        slider.maxValue = 1;
        slider.value = 0;
        SetupTexts((int) MinValue, (int) MaxValue);
        sliderPreviousVal = 0;
        OnChange(0);
    }

    public void SetupTexts(int min, int max)
    {
        maxText.text = max.ToString();
        minTExt.text = min.ToString();
    }

    public void AddToSliderVal(float val)
    {
        slider.value = slider.value + val;
        OnChange(slider.value);
    }

    public void AddToSliderVal(int val)
    {
        // An int step of 1 or more jumps straight to the maximum, since the slider spans only 0 to
        // 1.
        slider.value = Mathf.Clamp(slider.value + (val),0, slider.maxValue);
        OnChange(slider.value);
    }

    public void AllIn()
    {
        slider.value = 1;
        OnChange(slider.value);
    }

    public void OnChange(float val)
    {
        // Applies a cubic curve, then rounds down to a multiple of 5: with min 10, max 200 and val
        // 0.5, this gives 10 + 0.125 × 190 = 33.75, truncated to 33 and then to 30. The curve
        // gives small bets more of the slider's travel.
        int value = (int) (MinValue + val * val * val * (MaxValue - MinValue));
        value = value - value % 5;

        betValue.text = value.ToString();
        GameEvents.Interaction.OnBetSliderChange.Invoke(value);
    }

}
