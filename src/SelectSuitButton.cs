/*
 * Go opens the MeusNaipesCards screen, passing a new transition data object that carries this
 * button's suit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SelectSuitButton : MonoBehaviour
{
    public SuitType suit;
	
	public void Go()
    {
        MyCardsScreenTransitionData data = new MyCardsScreenTransitionData();
        data.suit = suit;
        ScreenManager.Instance.GoToScreen(Screens.MeusNaipesCards, data);
    }
}
