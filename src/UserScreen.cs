/*
 * Fills the user profile screen with animated statistics taken from the current user and company.
 * Awake and each OnScreenEnabled call first zero every fill and text through ResetAllValues, so
 * values from a previous visit do not linger before the new ones are played. Suit fills, win and
 * loss counts, unlocked cards, likes and study progress come from DatabaseManager.CurrentUser and
 * CurrentCompany, and the avatar's card model is cloned in place of a placeholder.
 * GoToAvatarChoice leaves for character selection, and the test coroutine pushes a random subset
 * of cardNameList to a Mixpanel people property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using mixpanel;
using UnityEngine;
using UnityEngine.UI;


public class UserScreen : MonoBehaviour, IScreen
{
    #region Serialized Fields
    [Header("Card Fills")]
    public DOTFillTo diamondFill,
        spadeFill,
        heartsFill,
        clubsFill;

    [Header("Stats")]
    public DOTFillTo performanceFill;
    public Text performanceWin, performanceLose;
    public DOTFillTo studyContent;

    [Header("Stats Numbers")]
    public DOTIntToText wins;
    public DOTIntToText loses, unlockedCards, likes;

    [Header("PlayerCard")]
    public GameObject characterCard;
    public GameObject currentCard;
    #endregion

    /// <summary>
    /// Fifty-two names, thirteen per suit; within this class only test reads them.
    /// </summary>
    public List<string> cardNameList = new List<string>() {
        "Diferencial - A Paus",
        "Mercado - 2 Paus",
        "Macroambiente - 3 Paus",
        "Concorrência - 4 Paus",
        "Público - 5 Paus",
        "Papeis de compra - 6 Paus",
        "Processo de compra - 7 Paus",
        "Benchmarking - 8 Paus",
        "Objetivo - 9 Paus",
        "Planejamento - 10 Paus",
        "Valor - 11 Paus",
        "Posicionamento - 12 Paus",
        "Identidade - 13 Paus ",

        "Branding - 1 Ouros",
        "Encarte - 2 Ouros",
        "Folheto - 3 Ouros ",
        "Mala direta - 4 Ouros ",
        "Anúncios diversos - 5 Ouros",
        "Jingle & spot - 6 Ouros",
        "Comercial - 7 Ouros",
        "Out of home - 8 Ouros",
        "Eventos - 9 Ouros",
        "Mobile Marketing - 10 Ouros",
        "Product placement - 11 Ouros",
        "Marketing de guerrilha - 12 Ouros",
        "Marketing digital - 13 Ouros",

        "Liquidação - A Copas",
        "Varejo - 2 Copas",
        "Ponta de estoque - 3 Copas",
        "Queima de estoque - 4 Copas",
        "Preço de entrada - 5 Copas",
        "Preço de atacado - 6 Copas",
        "Preço por pacote - 7 Copas",
        "Preço regional - 8 Copas",
        "Preço sazonal - 9 Copas",
        "Preço psicológico - 10 Copas",
        "Preço tabelado - 11 Copas ",
        "Skimming - 12 Copas",
        "Premium price - 13 Copas ",

        "Packing - A Espadas",
        "Estoque - 2 Espadas",
        "Ponto de venda - 3 Espadas",
        "Sinalização - 4 Espadas",
        "Gôndola - 5 Espadas",
        "Banner - 6 Espadas",
        "Display - 7 Espadas",
        "Ilhas - 8 Espadas",
        "Brindes - 9 Espadas",
        "Sampling - 10 Espadas",
        "Estande  - 11 Espadas",
        "Fachada - 12 Espadas",
        "Vitrine - 13 Espadas",
    };

    /// <summary>
    /// Zeroes the display once before the first OnScreenEnabled.
    /// </summary>
    private void Awake()
    {
        ResetAllValues();
    }
   
    /// <summary>
    /// Each call replaces the previous clone, so at most one avatar card made here exists at a
    /// time.
    /// </summary>
    private void SetPlayerCard()
    {
        if (currentCard != null)
            Destroy(currentCard);

        CharacterImage character = CharactersInfo.GetCharacterImage(DatabaseManager.CurrentUser.Avatar);
        var newCard = Instantiate(character.cardModel);
        // Setting parent keeps world position, so local position and scale are copied afterwards
        // from the characterCard placeholder.
        newCard.transform.parent = characterCard.transform.parent;
        newCard.transform.localPosition = characterCard.transform.localPosition;
        newCard.transform.localScale = characterCard.transform.localScale;
        currentCard = newCard;
    }

    /// <summary>
    /// Writes the targets directly instead of tweening, so the reset takes effect at once.
    /// </summary>
    private void ResetAllValues()
    {
        diamondFill.target.fillAmount = 0;
        spadeFill.target.fillAmount = 0;
        heartsFill.target.fillAmount = 0;
        clubsFill.target.fillAmount = 0;

        performanceFill.target.fillAmount = 0;
        performanceWin.text = "0";
        performanceLose.text = "0";

        studyContent.target.fillAmount = 0;

        wins.target.text = "0";
        loses.target.text = "0";
        unlockedCards.target.text = "0";
        likes.target.text = "0";
    }

    /// <summary>
    /// Called through IScreen when the screen is shown; resets first, then starts every animation.
    /// </summary>
    public void OnScreenEnabled() 
    {
        Debug.Log("On screen enabled");
        ResetAllValues();

        User u = DatabaseManager.CurrentUser;

        // Each suit fill is its unlocked count over 13, e.g. 13 cards give a full fill and 5 give
        // about 0.385.
        diamondFill.Play((float)u.CardsUnlocked["Diamonds"].Count / 13);
        spadeFill.Play((float)u.CardsUnlocked["Spades"].Count / 13);
        heartsFill.Play((float)u.CardsUnlocked["Hearts"].Count / 13);
        clubsFill.Play((float)u.CardsUnlocked["Clubs"].Count / 13);
        wins.Play(u.GamesWon);
        loses.Play(u.GamesPlayed - u.GamesWon);
        // Total unlocked over all suits minus 4, e.g. 20 unlocked cards show 16.
        unlockedCards.Play(u.CardsUnlocked.Select(x => x.Value.Count).Sum() - 4);

        // Float division: 3 wins of 4 games gives 0.75, shown as 75% won and 25% lost; 0 wins of 0
        // games gives NaN.
        float totalPercent = (float)u.GamesWon / (float)u.GamesPlayed;
        // With no wins the performance fill stays at its reset 0 and the win text reads "0", not a
        // percentage.
        if (u.GamesWon == 0)
            performanceWin.text = "0";
        else
        {
            performanceFill.Play(totalPercent);
            float tempWinPercentage = 0;
            // Tweens a local from 0 to the win ratio over 2 seconds after a 0.5 second delay,
            // rounding it to a whole percent on each update.
            DOTween.To(() => tempWinPercentage, x => tempWinPercentage = x, totalPercent, 2).SetDelay(.5f).OnUpdate(() =>
            {
                performanceWin.text = Mathf.RoundToInt(tempWinPercentage * 100) + "%";
            });
        }

        // NaN arises only when both counts are 0; with 0 wins of some games the ratio is 0 and the
        // loss text climbs to 100%.
        if (float.IsNaN(totalPercent))
            performanceLose.text = "0";
        else
        {
            float tempLosePercentage = 0;
            // Same tween as the win text, aimed at the loss share 1 - totalPercent.
            DOTween.To(() => tempLosePercentage, x => tempLosePercentage = x, 1 - totalPercent, 2).SetDelay(.5f).OnUpdate(() =>
            {
                performanceLose.text = Mathf.RoundToInt(tempLosePercentage * 100) + "%";
            });
        }

        likes.Play(u.ReceivedLikes);

        // Study progress is completed items over all read and video items, e.g. 5 of 4 + 6 gives
        // 0.5.
        int allStudies = DatabaseManager.CurrentCompany.ReadStudy.Count + DatabaseManager.CurrentCompany.VideoStudy.Count;
        // A company with no study items gives 0.
        float studyPercentage = allStudies == 0 ? 0 : (float)DatabaseManager.CurrentUser.StudyContent.Count / allStudies;

        studyContent.Play(studyPercentage);

        // The card is rebuilt on every entry, so an avatar change made elsewhere shows up on
        // return.
        SetPlayerCard();
    }

    public void GoToAvatarChoice()
    {
        ScreenManager.Instance.GoToScreen(Screens.CharSelect, new CharSelectionTransitionData(Screens.User));
    }

    /// <summary>
    /// After one second, appends each of the 52 names with one in two odds, since Random.Range(0,
    /// 2) yields 0 or 1, then merges them into the "Cards Abertos" people property.
    /// </summary>
    private IEnumerator test()
    {
        yield return new WaitForSeconds(1);

        mixpanel.Value valApp = new mixpanel.Value();

        foreach (var item in cardNameList)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
                valApp.append(item);
        }

        Mixpanel.people.Union("Cards Abertos", valApp);

        Debug.Log("Test Data Inserted");

    }

}
