using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One seat at the table. Seat state lives here; the seat's objects live on its container.
/// </summary>
[Serializable]
public class Player
{
    /// <summary>
    /// A scripted line: plays dialogue Dialogue on round DialogueRound.
    /// </summary>
    [Serializable]
    public class DialogueUsage
    {
        public int DialogueRound;
        public int Dialogue;
    }

    public bool isAI;
    public AIType behaviour;
    public bool folded;
    public GameObject container;
    public string playerName;
    public int characterId;

    public List<Card> Hand = new List<Card>();
    public List<HandData> handData = new List<HandData>();
    public List<Card> bestHand = new List<Card>();

    private int money;
    public int toPay;
    public bool alreadyBetThisTurn;

    [Header("Training")]
    public int[] PredeterminedActions = new int[0];
    public DialogueUsage[] dialogueUsage = new DialogueUsage[0];
    public GenericDialogue genericDialogue;

    public PlayerAvatar avatar
    {
        get { return container.GetComponent<PlayerAvatar>(); }
    }

    /// <summary>
    /// The person's seat keeps the current user's money in step.
    /// </summary>
    public int Money
    {
        get { return money; }
        set
        {
            money = value;
            if (!isAI && DatabaseManager.CurrentUser != null)
            {
                DatabaseManager.CurrentUser.Money = value;
            }
        }
    }

    /// <summary>
    /// For the person, yields None each frame until a game button is pressed, then the pressed
    /// move. An AI seat ends at once; its move comes from FlowController.Think.
    /// </summary>
    public IEnumerator DoAction()
    {
        if (isAI)
        {
            yield break;
        }

        MoveType pressed = MoveType.None;
        UnityAction<MoveType> listener = null;
        listener = move =>
        {
            pressed = move;
            GameEvents.Interaction.OnGameButtonPress.RemoveListener(listener);
        };
        GameEvents.Interaction.OnGameButtonPress.AddListener(listener);

        while (pressed == MoveType.None)
        {
            yield return MoveType.None;
        }
        yield return pressed;
    }
}
