/*
 * Runs the betting passes of a poker hand as coroutines. PlayRound starts InternalPlayRound. On
 * the first call, InternalPlayRound posts the two blinds, then reveals the community cards for the
 * current phase. It then gives each unfolded player a turn: AI players run Think, and human
 * players are polled every frame through a CoroutineWithData over DoAction while a TimeOut
 * coroutine raises timedOut. After the pass, FinishPhase ends the hand, replays the phase, or
 * advances GlobalConfigs.CurrentPhase and calls PlayRound again. Round, isFirstRound and the
 * already-shown flags carry state between these calls.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlowController : MonoBehaviour
{
    /// <summary>
    /// Serializable pair of an amount and the player who made it, so betList entries show in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class Bet
    {
        public int value;
        public Player player;
    }

    /// <summary>
    /// Incremented after each pass, including passes that replay an unsettled phase.
    /// PlayersDialogue matches it against DialogueRound, and Think uses it as the index into
    /// PredeterminedActions.
    /// </summary>
    public int Round;

    public List<Bet> betList = new List<Bet>();
    /// <summary>
    /// Set by TimeOut once GlobalConfigs.TimeOut seconds pass, polled by the human turn loop, and
    /// cleared before each turn.
    /// </summary>
    public bool timedOut;
    public CardManipulator cardManipulator;
    public WinVerifier winVerifier;
    public BetController betController;
    public AIBehaviour aiController;
    public bool isTraining;
    public List<Player> currentPlaying;
    /// <summary>
    /// Only ever set to false, so blinds and AI behaviour picks happen once for the life of this
    /// component.
    /// </summary>
    private bool isFirstRound = true;

    /// <summary>
    /// These flags make each reveal and its dialogue happen once per phase, even though FinishPhase
    /// can rerun PlayRound on the same phase.
    /// </summary>
    private bool alreadyShowFlop = false;
    private bool alreadyShowTurn = false;
    private bool alreadyShowRiver = false;

    //First betting is done automatic from dealer and small|small blind
    public void PlayRound(List<Player> playerList)
    {
        // String-based StartCoroutine takes a single argument object, so the whole player list is
        // passed as that argument.
        StartCoroutine("InternalPlayRound", playerList);
    }

    private IEnumerator InternalPlayRound(List<Player> playerList)
    {
        if (isFirstRound)
        {
            Round = 0;
            yield return new WaitForSeconds(3);

            isFirstRound = false;

            foreach (Player p in playerList)
            {
                if (p.isAI)
                {
                    // Each AI draws its behaviour once, before any blind is posted.
                    p.behaviour = aiController.GetRandomBehaviour();
                }
            }
            //First 2 Player Bet
            var firstPlayer = playerList.Last();
            // Blinds come from the end of the list: the last player posts 5 and the one before it
            // posts 10. With five players that is indices 4 and 3. Fewer than two players makes
            // ElementAt throw.
            var secondPlayer = playerList.ElementAt(playerList.Count - 2);

            // SetupPlayer, PrepareToBet, UpdateCurrentBet, DoBet is the order this class uses for
            // every forced or automatic bet.
            betController.SetupPlayer(firstPlayer);
            betController.PrepareToBet(firstPlayer);
            betController.UpdateCurrentBet(5f);
            betController.DoBet(firstPlayer);

            betController.SetupPlayer(secondPlayer);
            betController.PrepareToBet(secondPlayer);
            betController.UpdateCurrentBet(10f);
            betController.DoBet(secondPlayer);
        }

        // PrepareForPhase always runs because it comes first in the condition. The 3 s pause
        // happens only when it revealed cards now and the mock table is in use.
        if (PrepareForPhase() && Gameplay.Instance.useMockTable)
        {
            yield return new WaitForSeconds(3);
        }

        // A copy of the list, so both the fold counts here and the one in FinishPhase read the
        // players of this pass.
        currentPlaying = new List<Player>(playerList);

        for (var i = 0; i < currentPlaying.Count; i++)
        {
            // Recounted every turn because a fold earlier in this pass can bring the count to
            // four, which ends the pass early.
            if (currentPlaying.Count(x => x.folded) >= 4)
            {
                break;
            }

            var player = currentPlaying[i];

            if (player.folded)
            {
                continue;
            }

            betController.SetupPlayer(player);

            // Check and Pay are offered exclusively: Pay when the player owes money to match the
            // bet, Check otherwise.
            GameOverlayController.Instance.ToggleAllButtons(true);

            if (betController.HasToRaiseOrPay(player))
            {
                GameOverlayController.Instance.ToggleCheckButton(false);
                GameOverlayController.Instance.TogglePayButton(true);
            }
            else
            {
                GameOverlayController.Instance.ToggleCheckButton(true);
                GameOverlayController.Instance.TogglePayButton(false);
            }

            // DoAction starts at once; the loop below treats a result of None as no choice made
            // yet.
            CoroutineWithData<MoveType> playerAction = new CoroutineWithData<MoveType>(this, player.DoAction());

            // Cleared before the timer starts, so a true left over from the previous player cannot
            // end this turn immediately.
            timedOut = false;
            StartCoroutine("TimeOut", player);
            // Paired with the Reverse call after the turn, so the avatar returns to its size.
            player.avatar.scaleToPlay.Play();

            bool waitForPlayer = true;

            bool playedDialogue = false;

            while (waitForPlayer)
            {
                // An AI turn completes inside one iteration, since Think runs to the end. timedOut
                // is never checked for AI players even though the timer runs.
                if (player.isAI)
                {
                    GameOverlayController.Instance.ToggleBlackBar(false);
                    GameOverlayController.Instance.ToggleAllButtons(false);
                    yield return StartCoroutine("Think", player);
                    waitForPlayer = false;
                }
                else
                {
                    if (!playedDialogue)
                    {
                        PlayersDialogue(player);
                        playedDialogue = true;
                    }
                    GameOverlayController.Instance.ToggleBlackBar(true);

                    // The timeout is checked before the move, so it wins when both arrive in the
                    // same frame and the player is folded.
                    if (timedOut)
                    {
                        Debug.Log(player.container.name + " TimedOut");
                        waitForPlayer = false;
                        TimedOut(player);
                    }
                    else if (playerAction.result != MoveType.None)
                    {
                        Debug.Log(player.container.name + " " + playerAction.result);
                        // Bet opens the overlay and needs a second choice. Bet again confirms the
                        // amount through DoBet, and any other move goes to ProcessPlayerMove.
                        if (playerAction.result == MoveType.Bet)
                        {
                            betController.PrepareToBet(player);
                            GameOverlayController.Instance.ToggleBetOverlay(true);

                            var waitForBet = true;

                            // A fresh wrapper is needed because the first one still holds Bet as
                            // its result.
                            playerAction = new CoroutineWithData<MoveType>(this, player.DoAction());

                            while (waitForBet)
                            {
                                if (playerAction.result != MoveType.None)
                                {
                                    if (playerAction.result == MoveType.Bet)
                                    {
                                        betController.DoBet(player);
                                        waitForPlayer = false;
                                    }
                                    else
                                    {
                                        ProcessPlayerMove(player, playerAction.result);
                                        waitForPlayer = false;
                                    }
                                    GameOverlayController.Instance.ToggleBetOverlay(false);

                                    waitForBet = false;
                                }
                                // A timeout inside the overlay closes it and the bet loop;
                                // waitForPlayer stays true, so the outer loop then folds the
                                // player.
                                if (timedOut)
                                {
                                    Debug.Log("Timeout from inside betting");
                                    GameOverlayController.Instance.ToggleBetOverlay(false);
                                    waitForBet = false;
                                }
                                // Waits a frame between polls of the bet choice.
                                yield return null;
                            }
                        }
                        else
                        {
                            ProcessPlayerMove(player, playerAction.result);
                            waitForPlayer = false;
                        }
                    }
                    // One poll per frame until a move or the timeout arrives.
                    yield return null;
                }
            }
            // The turn cleanup runs whatever the outcome: buttons are hidden, the pay value is
            // zeroed and the avatar is scaled back.
            GameOverlayController.Instance.ToggleBlackBar(false);
            GameOverlayController.Instance.ToggleAllButtons(false);
            GameOverlayController.Instance.SetPayButtonValue(0);

            player.avatar.scaleToPlay.Reverse();

            // Stops the slider here too, because the turn usually ends before TimeOut stops it
            // itself.
            WorldUIController.Instance.StopTimeSlider(player);

            // Stopping by name ends the TimeOut coroutine started for this turn, so it cannot set
            // timedOut during the next turn.
            StopCoroutine("TimeOut");
        }
        GameOverlayController.Instance.ToggleAllButtons(false);

        // FinishPhase runs synchronously up to its first yield. Every path that calls PlayRound
        // waits first, so the next pass sees the incremented Round.
        StartCoroutine("FinishPhase", playerList);

        Round++;
    }

    /// <summary>
    /// Plays only the first dialogue entry whose DialogueRound equals Round and reports whether one
    /// played; later matches are ignored.
    /// </summary>
    private bool PlayersDialogue(Player player)
    {
        for (int i = 0; i < player.dialogueUsage.Length; i++)
        {
            if (player.dialogueUsage[i].DialogueRound == Round)
            {
                DialogueManager.playDialogue(player.dialogueUsage[i].Dialogue);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// After a random 0.7 to 3.5 s delay, performs one AI move. The scripted entry at index Round
    /// takes priority: negative folds, zero pays what is owed, and positive bets that amount.
    /// Without one, the aiController checks are tried in the order fold, bet, pay, check, and
    /// paying what is owed is the fallback.
    /// </summary>
    private IEnumerator Think(Player player)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 3.5f));
        // Every path through the loop body ends the coroutine, so only index Round is read. When
        // Round is past the array's end, the aiController decides instead.
        for (int i = Round; i < player.PredeterminedActions.Length; i++)
        {
            if (player.PredeterminedActions[i] < 0)
            {
                Fold(player);
                if (PlayersDialogue(player))
                {
                    yield return new WaitForSeconds(5);
                }
                yield break;
            }
            if (player.PredeterminedActions[i] == 0)
            {
                betController.SetupPlayer(player);
                betController.PrepareToBet(player);
                var toBet = betController.HowMuchHasToPay(player);
                betController.UpdateCurrentBet(toBet);
                betController.DoBet(player);

                Debug.LogError("PRE DETERMINED PAYYYYY " + toBet);
                // Chip animations follow the same rule as the scripted bet below.
                for (int j = 0; j < toBet / 5 && j < 5; j++)
                {
                    var fichaObj = GameObject.Instantiate(BetController.Instance.FichaPrefab);
                    fichaObj.GetComponent<FichaAnim>().Destination = player.avatar.FichaDest.transform.position;
                    fichaObj.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaStart.transform.position;
                    fichaObj.GetComponent<FichaAnim>().randP2 = (fichaObj.GetComponent<FichaAnim>().Destination + fichaObj.GetComponent<FichaAnim>().StartingPosition) / 2;
                    fichaObj.GetComponent<FichaAnim>().DestObj = player.avatar.FichaDest;
                    fichaObj.GetComponent<FichaAnim>().timer = j * -0.15f;
                }
                if (PlayersDialogue(player))
                {
                    yield return new WaitForSeconds(5);
                }
                yield break;
            }
            if (player.PredeterminedActions[i] > 0)
            {
                // Marks the raise for this phase so the unscripted bet branch is skipped;
                // FinishPhase clears it when the phase advances.
                player.alreadyBetThisTurn = true;
                Debug.Log("Betting");
                betController.SetupPlayer(player);
                betController.PrepareToBet(player);
                int toBet = player.PredeterminedActions[i];

                betController.UpdateCurrentBet(toBet);
                betController.DoBet(player);
                // One chip per 5 of the bet, at most 5 chips, each started 0.15 s later through a
                // more negative timer. For example, betting 17 gives 17 / 5 = 3 chips, with timers
                // 0, -0.15 and -0.3.
                for (int j = 0; j < toBet / 5 && j < 5; j++)
                {
                    var fichaObj = GameObject.Instantiate(BetController.Instance.FichaPrefab);
                    fichaObj.GetComponent<FichaAnim>().Destination = player.avatar.FichaDest.transform.position;
                    fichaObj.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaStart.transform.position;
                    fichaObj.GetComponent<FichaAnim>().randP2 = (fichaObj.GetComponent<FichaAnim>().Destination + fichaObj.GetComponent<FichaAnim>().StartingPosition) / 2;
                    fichaObj.GetComponent<FichaAnim>().DestObj = player.avatar.FichaDest;
                    fichaObj.GetComponent<FichaAnim>().timer = j * -0.15f;
                }
                if (PlayersDialogue(player))
                {
                    yield return new WaitForSeconds(5);
                }
            }
            yield break;
        }
        // When no round dialogue plays, the generic fold text stays up for 5 s before the turn
        // ends.
        if (aiController.ShouldFold(player))
        {
            Fold(player);
            if (player.genericDialogue != null)
            {
                player.genericDialogue.gameObject.SetActive(true);
                player.genericDialogue.text.text = "Esse jogador desistiu";
            }

            if (PlayersDialogue(player))
            {
                yield return new WaitForSeconds(5);
            }
            else if (player.genericDialogue != null)
            {
                player.genericDialogue.gameObject.SetActive(true);
                player.genericDialogue.text.text = "Esse jogador desistiu";
                yield return new WaitForSeconds(5);
            }
        }
        else if (aiController.ShouldBet(player) && !player.alreadyBetThisTurn)
        {
            // Raises only once per phase, and folds instead when even the owed amount is more than
            // its money.
            if (betController.HowMuchHasToPay(player) > player.Money)
            {
                Debug.Log("Cant raise, folding");
                Fold(player);
                if (PlayersDialogue(player))
                {
                    yield return new WaitForSeconds(5);
                }
                yield break;
            }

            player.alreadyBetThisTurn = true;
            Debug.Log("Betting");
            betController.SetupPlayer(player);
            betController.PrepareToBet(player);
            // The raise is what is owed plus a random multiple of the minimum bet, at most all its
            // money; e.g. owing 10 with minimum 10 and multiplier 2 gives 30.
            var toBet = Mathf.Min(betController.HowMuchHasToPay(player) + GlobalConfigs.MinimumBet * aiController.HowMuchToBet(), player.Money);
            for (int i = 0; i < toBet / 5 && i < 5; i++)
            {
                var fichaObj = GameObject.Instantiate(BetController.Instance.FichaPrefab);
                fichaObj.GetComponent<FichaAnim>().Destination = player.avatar.FichaDest.transform.position;
                fichaObj.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaStart.transform.position;
                fichaObj.GetComponent<FichaAnim>().randP2 = (fichaObj.GetComponent<FichaAnim>().Destination + fichaObj.GetComponent<FichaAnim>().StartingPosition) / 2;
                fichaObj.GetComponent<FichaAnim>().DestObj = player.avatar.FichaDest;
                fichaObj.GetComponent<FichaAnim>().timer = i * -0.15f;
            }
            betController.UpdateCurrentBet(toBet);
            betController.DoBet(player);

            if (PlayersDialogue(player))
            {
                yield return new WaitForSeconds(5);
            }
            else if (player.genericDialogue != null)
            {
                player.genericDialogue.gameObject.SetActive(true);
                player.genericDialogue.text.text = "Esse jogador apostou";
                yield return new WaitForSeconds(5);
            }
        }
        else if (aiController.ShouldPay(player))
        {
            // Folds when the owed amount is more than the player's money; otherwise pays exactly
            // that amount.
            if (betController.HowMuchHasToPay(player) > player.Money)
            {
                Debug.LogError("Cant pay, folding");
                Fold(player);
                if (PlayersDialogue(player))
                {
                    yield return new WaitForSeconds(5);
                }
                yield break;
            }
            Debug.Log("Paying");
            betController.SetupPlayer(player);
            betController.PrepareToBet(player);
            var toBet = betController.HowMuchHasToPay(player);
            for (int i = 0; i < toBet / 5 && i < 5; i++)
            {
                var fichaObj = GameObject.Instantiate(BetController.Instance.FichaPrefab);
                fichaObj.GetComponent<FichaAnim>().Destination = player.avatar.FichaDest.transform.position;
                fichaObj.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaStart.transform.position;
                fichaObj.GetComponent<FichaAnim>().randP2 = (fichaObj.GetComponent<FichaAnim>().Destination + fichaObj.GetComponent<FichaAnim>().StartingPosition) / 2;
                fichaObj.GetComponent<FichaAnim>().DestObj = player.avatar.FichaDest;
                fichaObj.GetComponent<FichaAnim>().timer = i * -0.15f;
            }
            betController.UpdateCurrentBet(toBet);
            betController.DoBet(player);

            if (PlayersDialogue(player))
            {
                yield return new WaitForSeconds(5);
            }
            else if (player.genericDialogue != null)
            {
                player.genericDialogue.gameObject.SetActive(true);
                player.genericDialogue.text.text = "Esse jogador pagou";
                yield return new WaitForSeconds(5);
            }
        }
        else if (aiController.ShouldCheck(player))
        {
            // Checking is not allowed while money is owed, so the AI folds in that case.
            if (betController.HasToRaiseOrPay(player))
            {
                Debug.LogError("Want to check but have to pay, FOLD");
                Fold(player);
                if (PlayersDialogue(player))
                {
                    yield return new WaitForSeconds(3);
                }
                yield break;
            }
            else if (player.genericDialogue != null)
            {
                player.genericDialogue.gameObject.SetActive(true);
                player.genericDialogue.text.text = "Esse jogador passou";
                yield return new WaitForSeconds(5);
            }
        }
        else
        {
            // When no aiController check chose a move, the AI pays what it owes, using the same
            // four-step sequence.
            betController.SetupPlayer(player);
            betController.PrepareToBet(player);
            var myBet = betController.HowMuchHasToPay(player);
            betController.UpdateCurrentBet(myBet);
            betController.DoBet(player);
        }
    }

    /// <summary>
    /// A timeout counts as a fold.
    /// </summary>
    public void TimedOut(Player player)
    {
        Fold(player);
    }

    /// <summary>
    /// Marks the player folded, returns their money through GiveMoneyBack, and plays the fold, fade
    /// and time-slider animations.
    /// </summary>
    public void Fold(Player player)
    {
        player.folded = true;
        betController.GiveMoneyBack(player);
        player.avatar.scaleToFold.Play();
        player.avatar.alphaTo.Play();
        player.avatar.timeSlider.DOFade(0, 1f);
        // Counts folds across Gameplay's full player list, and decides the hand immediately once
        // four have folded.
        var foldCount = 0;
        for (int i = 0; i < Gameplay.Instance.playerList.Count; i++)
        {
            if (Gameplay.Instance.playerList[i].folded) foldCount++;
        }
        if (foldCount >= 4)
        {
            Gameplay.Instance.ProcessWinner();
        }
    }

    /// <summary>
    /// Reveals the community cards for the current phase once, with a dialogue for that phase. It
    /// returns true only when it revealed something on this call, and false for repeats or any
    /// other phase.
    /// </summary>
    private bool PrepareForPhase()
    {
        if (GlobalConfigs.CurrentPhase == GamePhase.Flop)
        {
            if (alreadyShowFlop)
            {
                return false;
            }
            cardManipulator.PositionAndShowFlop();
            alreadyShowFlop = true;
            DialogueManager.playDialogue(8);
            return true;
        }

        if (GlobalConfigs.CurrentPhase == GamePhase.Turn)
        {
            if (alreadyShowTurn)
            {
                return false;
            }
            cardManipulator.PositionAndShowTurn();
            alreadyShowTurn = true;
            DialogueManager.playDialogue(9);
            return true;
        }

        if (GlobalConfigs.CurrentPhase == GamePhase.River)
        {
            if (alreadyShowRiver)
            {
                return false;
            }
            cardManipulator.PositionAndShowRiver();
            alreadyShowRiver = true;
            DialogueManager.playDialogue(10);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides what follows a pass: it ends the hand on four folds, replays the same phase when
    /// bets are unsettled, closes the hand after the river, or advances to the next phase.
    /// </summary>
    private IEnumerator FinishPhase(List<Player> playerList)
    {
        // ProcessWinner can also be called from Fold in the same hand; the hand ends here either way.
        if (currentPlaying.Count(x => x.folded) >= 4)
        {
            Gameplay.Instance.ProcessWinner();
            yield break;
        }

        // When CanEndTurn reports the bets are not settled, the same phase is played again after 1
        // s, without a new card reveal.
        if (!betController.CanEndTurn())
        {
            yield return new WaitForSeconds(1);
            Debug.Log("Replay Last Phase:" + GlobalConfigs.CurrentPhase);
            PlayRound(playerList);
            yield break;
        }

        Debug.Log("Finishing Phase: " + GlobalConfigs.CurrentPhase);

        // After the river, the round is closed and OnRiverFinished fires, with no further
        // PlayRound.
        if (GlobalConfigs.CurrentPhase == GamePhase.River) //Finish
        {
            betController.FinishRound(playerList);

            GameEvents.GameFlow.OnRiverFinished.Invoke();
            yield break;
        }
        // Raise flags are reset only when the phase advances, so each AI can raise again in the
        // new phase.
        foreach (Player p in playerList)
        {
            p.alreadyBetThisTurn = false;
        }

        Debug.Log("What");
        // Moves to the next GamePhase value by number. River never reaches this line because it
        // returns above.
        GlobalConfigs.CurrentPhase += 1;
        betController.FinishRound(playerList);
        yield return new WaitForSeconds(2);
        PlayRound(playerList);
    }

    /// <summary>
    /// Carries out a human move other than a confirmed bet. Fold folds and Check does nothing. Bet
    /// and Pay spawn chips from player.toPay, and Pay also records the payment.
    /// </summary>
    private void ProcessPlayerMove(Player player, MoveType moveType)
    {
        Debug.Log("Process: " + moveType);
        switch (moveType)
        {
            case MoveType.Fold:
                {
                    Debug.Log("Should fold");
                    Fold(player);
                    break;
                }
            case MoveType.Check:
                {
                    break;
                }
            case MoveType.Bet:
                {
                    Debug.LogError("BET!!!");
                    for (int i = 0; i < player.toPay / 5 && i < 5; i++)
                    {
                        var fichaObj = GameObject.Instantiate(BetController.Instance.FichaPrefab);
                        fichaObj.GetComponent<FichaAnim>().Destination = player.avatar.FichaDest.transform.position;
                        fichaObj.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaStart.transform.position;
                        fichaObj.GetComponent<FichaAnim>().randP2 = (fichaObj.GetComponent<FichaAnim>().Destination + fichaObj.GetComponent<FichaAnim>().StartingPosition) / 2;
                        fichaObj.GetComponent<FichaAnim>().DestObj = player.avatar.FichaDest;
                        fichaObj.GetComponent<FichaAnim>().timer = i * -0.15f;
                    }
                    break;
                }
            case MoveType.Pay:
                {
                    for (int i = 0; i < player.toPay / 5 && i < 5; i++)
                    {
                        var fichaObj = GameObject.Instantiate(BetController.Instance.FichaPrefab);
                        fichaObj.GetComponent<FichaAnim>().Destination = player.avatar.FichaDest.transform.position;
                        fichaObj.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaStart.transform.position;
                        fichaObj.GetComponent<FichaAnim>().randP2 = (fichaObj.GetComponent<FichaAnim>().Destination + fichaObj.GetComponent<FichaAnim>().StartingPosition) / 2;
                        fichaObj.GetComponent<FichaAnim>().DestObj = player.avatar.FichaDest;
                        fichaObj.GetComponent<FichaAnim>().timer = i * -0.15f;
                    }
                    // The bet to pay is the highest bet minus what the player has already put in;
                    // for example, highest 20 and own 10 gives 10.
                    betController.UpdateCurrentBet(betController.highestBet - betController.betsDict[player]);
                    betController.Pay(player);
                    break;
                }
        }
    }

    /// <summary>
    /// Shows the player's time slider, waits GlobalConfigs.TimeOut seconds, then hides it and sets
    /// timedOut. If the coroutine is stopped first, timedOut stays false.
    /// </summary>
    private IEnumerator TimeOut(Player player)
    {
        timedOut = false;

        WorldUIController.Instance.StartTimeSlider(player);

        yield return new WaitForSeconds(GlobalConfigs.TimeOut);

        WorldUIController.Instance.StopTimeSlider(player);

        timedOut = true;
    }

    /// <summary>
    /// Resets the time slider on the PlayerAvatar of each player's container.
    /// </summary>
    private void DisableAllTimeSliders(List<Player> playerList)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            playerList[i].container.GetComponent<PlayerAvatar>().ResetTimeSlider();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
