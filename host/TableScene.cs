/*
 * Builds the poker table scene: an inactive template root, the table with its FlowController and
 * the parts it holds, five seats, and a game canvas with move buttons and a bet overlay. Gameplay
 * receives the flow controller, the card template and one Player per seat, in seat order. The
 * training table sets isTraining and useMockTable. It then adds preset hands, scripted actions and
 * a DialogueManager once the seats exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Seat 2 is the only non-AI seat and the only one with an empty name.
    /// </summary>
    static readonly string[] seatNames = { "Lucas", "Marina", "", "Rafael", "Bia" };

    /// <summary>
    /// The table; the training one has preset hands, scripted AI moves and a dialogue box.
    /// </summary>
    static void BuildTable(bool training)
    {
        // Inactive root for the chip and card templates handed to BetController and Gameplay.
        GameObject prefabs = Node("TablePrefabs", null, false);
        GameObject chip = Node("Ficha", prefabs);
        chip.AddComponent<SpriteRenderer>().enabled = false;
        chip.AddComponent<FichaAnim>();
        GameObject cardPrefab = Node("Carta", prefabs);
        cardPrefab.AddComponent<MeshRenderer>();

        GameObject table = Node("Mesa");
        table.AddComponent<TrackGameTime>();
        Add<WorldUIController>("WorldUI", table).potText = Label("Pote", table, "0");

        var flow = Add<FlowController>("FlowController", table);
        flow.isTraining = training;
        flow.cardManipulator = Add<CardManipulator>("CardManipulator", table);
        flow.cardManipulator.cardOrigin = Node("Baralho", table).transform;
        for (int i = 0; i < 5; i++)
        {
            GameObject place = Node("LugarMesa" + i, table);
            // Table card slots sit 100 apart around the center: i = 0 to 4 gives x = -200, -100,
            // 0, 100, 200.
            place.transform.localPosition = new Vector3(-200 + 100 * i, 0, 0);
            flow.cardManipulator.tableCardPositions.Add(place);
        }
        flow.winVerifier = Add<WinVerifier>("WinVerifier", table);
        flow.betController = Add<BetController>("BetController", table);
        flow.betController.FichaPrefab = chip;
        flow.betController.FichaDest = Node("FichasPote", table, false);
        flow.aiController = Add<AIBehaviour>("AIBehaviour", table);

        var gameplay = Add<Gameplay>("Gameplay", table);
        gameplay.flowController = flow;
        gameplay.cardPrefab = cardPrefab;
        gameplay.useMockTable = training;
        for (int i = 0; i < 5; i++)
            gameplay.playerList.Add(BuildSeat(table, i));

        GameObject ui = Node("GameCanvas");
        BuildGameOverlay(ui, flow.betController);
        Add<SetDesafio>("Desafio", ui).desafioText = Label("DesafioTexto", ui);
        var hamburger = Add<GameHamburgerButton>("GameHamburger", ui);
        Btn("MenuJogo", ui, hamburger.OpenMenu);
        var control = Add<ControlButtons>("ControlButtons", ui);
        control.gamePlay = gameplay;
        Btn("Avancar", ui, control.Forward);

        // Training setup runs last because it reads gameplay.playerList, which the seat loop above
        // fills.
        if (training)
            SetUpTraining(gameplay, ui);
    }

    static Player BuildSeat(GameObject table, int i)
    {
        GameObject seat = Node("Assento" + i, table);
        // Seats sit 200 apart at y = -300: seat 0 at x = -400, seat 4 at x = 400.
        seat.transform.localPosition = new Vector3(-400 + 200 * i, -300, 0);
        var avatar = seat.AddComponent<PlayerAvatar>();
        avatar.positions = new List<Transform> { Node("LugarCarta1", seat).transform, Node("LugarCarta2", seat).transform };
        avatar.timeSlider = Add<Image>("Tempo" + i, seat);
        avatar.internalFill = Add<Image>("TempoInterno" + i, seat);
        var setup = seat.AddComponent<EnemyAvatarSetup>();
        // EnemyAvatarSetup gets the same two Images as the avatar, so both act on one timer bar.
        setup.setSliderToZero = true;
        setup.slider = avatar.timeSlider;
        setup.internalFill = avatar.internalFill;
        // Tween takes the amount and then the duration: play scales by +0.1 over 0.3 s, fold by
        // -0.2 over 0.3 s, and the alpha tween targets 0.4 over 0.5 s on a CanvasGroup added here.
        avatar.scaleToPlay = Tween<DOTLocalScaleBy, Transform, Vector3>(seat, seat.transform, new Vector3(.1f, .1f, .1f), .3f);
        avatar.scaleToFold = Tween<DOTLocalScaleBy, Transform, Vector3>(seat, seat.transform, new Vector3(-.2f, -.2f, -.2f), .3f);
        avatar.alphaTo = Tween<DOTCanvasGroupAlpha, CanvasGroup, float>(seat, seat.AddComponent<CanvasGroup>(), .4f, .5f);
        avatar.FichaStart = Node("FichaInicio" + i, seat);
        avatar.FichaDest = Node("FichaAposta" + i, seat, false);
        avatar.playerBetText = Label("Aposta" + i, seat, "0");

        // characterId wraps over the four character names, so seat 4 gets 0.
        var player = new Player { isAI = i != 2, container = seat, playerName = seatNames[i], characterId = i % characterNames.Length };
        // Only AI seats get an inactive speech bubble with its text label.
        if (player.isAI)
        {
            player.genericDialogue = Add<GenericDialogue>("Fala" + i, seat, false);
            player.genericDialogue.text = Label("FalaTexto" + i, player.genericDialogue.gameObject);
        }
        return player;
    }

    static void BuildGameOverlay(GameObject ui, BetController bets)
    {
        var overlay = Add<GameOverlayController>("GameOverlay", ui);
        // GameButton creates each move button hidden.
        overlay.foldButton = GameButton("Desistir", ui, MoveType.Fold);
        overlay.checkButton = GameButton("Passar", ui, MoveType.Check);
        overlay.payButton = GameButton("Pagar", ui, MoveType.Pay);
        overlay.betButton = GameButton("Apostar", ui, MoveType.Bet);
        overlay.payButtonText = Label("PagarTexto", overlay.payButton, "Pagar");
        overlay.blackBar = Node("BarraPreta", ui, false);
        Label("SuaVez", overlay.blackBar, "Sua vez!");

        overlay.betOverlay = Node("ApostaOverlay", ui, false);
        // BetSlider sits on the overlay object itself, while its Slider and labels sit under the
        // inactive ApostaOverlay. OnChange is the slider's value listener, which Unity's Slider
        // fires when Session's slide command sets value.
        var slider = overlay.gameObject.AddComponent<BetSlider>();
        slider.slider = Add<Slider>("SliderAposta", overlay.betOverlay);
        slider.slider.onValueChanged.AddListener(slider.OnChange);
        slider.betValue = Label("ValorAposta", overlay.betOverlay);
        slider.minTExt = Label("ApostaMin", overlay.betOverlay);
        slider.maxText = Label("ApostaMax", overlay.betOverlay);
        overlay.betSlider = slider;
        Btn("Mais", overlay.betOverlay, bets.UpBetButton);
        Btn("Menos", overlay.betOverlay, bets.DownBetButton);
        Btn("TudoOuNada", overlay.betOverlay, bets.AllIn);
    }

    /// <summary>
    /// Creates a move button whose GameButton holds the MoveType and serves as its click listener.
    /// The button is hidden only after wiring, so the returned object is complete but inactive.
    /// </summary>
    static GameObject GameButton(string name, GameObject ui, MoveType move)
    {
        Button button = Btn(name, ui);
        var gameButton = button.gameObject.AddComponent<GameButton>();
        gameButton.moveType = move;
        button.onClick.AddListener(gameButton.OnClick);
        button.gameObject.SetActive(false);
        return button.gameObject;
    }

    static void SetUpTraining(Gameplay gameplay, GameObject ui)
    {
        // Five shared table cards, then two private cards per seat from values[i, 0..1] with
        // suits[i, 0..1]; seat 2, for example, gets Ace of Spade and Ace of Club.
        gameplay.tableCards = new List<Card>
        {
            new Card(CardType.Ace, SuitType.Heart), new Card(CardType.King, SuitType.Spade), new Card(CardType.Seven, SuitType.Diamond),
            new Card(CardType.Seven, SuitType.Club), new Card(CardType.Two, SuitType.Spade)
        };
        CardType[,] values = { { CardType.King, CardType.Queen }, { CardType.Nine, CardType.Nine }, { CardType.Ace, CardType.Ace }, { CardType.Jack, CardType.Ten }, { CardType.Five, CardType.Three } };
        SuitType[,] suits = { { SuitType.Heart, SuitType.Diamond }, { SuitType.Club, SuitType.Diamond }, { SuitType.Spade, SuitType.Club }, { SuitType.Heart, SuitType.Heart }, { SuitType.Diamond, SuitType.Club } };
        // Scripted actions per seat, of varying length; seat 2, the non-AI seat, gets an empty
        // array.
        int[][] actions = { new[] { 0, 0, 0, 0 }, new[] { 0, -1 }, new int[0], new[] { 0, 0, -1 }, new[] { 0, 0, 0, 0 } };
        int[] dialogueRounds = { 1, 1, 0, 2, 3 };
        for (int i = 0; i < 5; i++)
        {
            Player player = gameplay.playerList[i];
            player.Hand = new List<Card> { new Card(values[i, 0], suits[i, 0]), new Card(values[i, 1], suits[i, 1]) };
            player.PredeterminedActions = actions[i];
            // Each seat gets one dialogue use, in round dialogueRounds[i] with Dialogue 2 + i, so
            // seat 0 uses 2 and seat 4 uses 6. Entries 2 to 6 of the lines below name the seats in
            // seatNames order.
            player.dialogueUsage = new[] { new Player.DialogueUsage { DialogueRound = dialogueRounds[i], Dialogue = 2 + i } };
        }

        // The dialogue box starts inactive, holding an empty text label.
        var dialogue = Add<DialogueManager>("DialogueManager", ui);
        dialogue.dialogueBox = Node("CaixaDialogo", ui, false);
        dialogue.dialogueText = Label("Dialogo", dialogue.dialogueBox);
        dialogue.lines = new List<string>
        {
            "Bem-vindo ao treino! Cada carta é um conceito de marketing.",
            "Estas são as suas cartas: combine-as com as da mesa.",
            "Lucas pagou: acompanhar a aposta mantém você na rodada.",
            "Marina desistiu: sair cedo evita perdas maiores.",
            "Sua vez: pague a aposta ou desista.",
            "Rafael desistiu ao ver o turn.",
            "Bia pagou até o fim para ver o river.",
            "Observe as apostas de cada jogador.",
            "Flop: três cartas abertas na mesa.",
            "Turn: a quarta carta da mesa.",
            "River: a última carta. Quem tem a melhor mão?"
        };
    }
}
