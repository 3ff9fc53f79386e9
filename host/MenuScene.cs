/*
 * Builds the menu scene in code: an inactive template root, the data managers, and a canvas
 * holding the overlay, top bar, side menu and every screen, with each button wired to its
 * controller method. BuildMenu creates the shared objects first (the ScreenManager, the overlay,
 * the card swipe screen and the cards screen). It then passes them to the helper builders, which
 * store them in component fields or capture them in click lambdas. Each helper returns its screen,
 * and BuildMenu stores it in a ScreenManager field. Every screen except the main menu starts
 * inactive.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Index order is the character id: entry i names template Personagem i, its ball sprite Bola
    /// i, and the selection button whose SelectCharButton.id is i. TableScene takes characterId as
    /// the seat modulo this length, so with four names seat 4 maps to 0.
    /// </summary>
    static readonly string[] characterNames = { "Executiva", "Estrategista", "Criativo", "Analista" };
    /// <summary>
    /// Index s is both the suitNames entry and the (SuitType)s cast in the card and suit builders,
    /// so this order must match the SuitType values. BuildMyCards also hands list 0 to hearts, 1 to
    /// diamonds, 2 to clubs and 3 to spades.
    /// </summary>
    static readonly string[] suitNames = { "Copas", "Ouros", "Paus", "Espadas" };

    /// <summary>
    /// Order matters here: the ScreenManager, side panel, swipe screen and cards screen are created
    /// before the buttons or screens that capture or store them.
    /// </summary>
    static void BuildMenu()
    {
        Add<Camera>("Main Camera");
        // Inactive root for templates: its children are created active, but an inactive parent
        // keeps them inactive in the hierarchy, so templates handed to components below neither
        // update nor show.
        GameObject prefabs = Node("Prefabs", null, false);

        var database = Add<DatabaseManager>("DatabaseManager");
        // Login data comes from the Scenes.PersonEmail constant, and the company id is fixed at 0.
        database.userEmail = PersonEmail;
        database.companyId = 0;

        var characters = Add<CharactersInfo>("CharactersInfo");
        for (int i = 0; i < characterNames.Length; i++)
        {
            GameObject model = Node("Personagem" + i, prefabs);
            Label("CharacterName", model, characterNames[i]);
            // Each character pairs its template with its own blank 64 by 64 sprite from Blank.
            characters.characters.Add(new CharacterImage { cardModel = model, ballVersion = Blank("Bola" + i) });
        }

        var bigCards = Add<BigCardManager>("BigCardManager");
        bigCards.cardHolder = Node("CardHolder", null, false);
        // One template per CardType value 0 through 12, each named after that enum member through
        // string concatenation.
        for (int c = 0; c < 13; c++)
        {
            GameObject card = Node("Carta_Grande_" + (CardType)c, prefabs);
            // Each big card template gets a MeshRenderer and three empty labels, which CardText
            // holds as suitTitle, title and text.
            card.AddComponent<MeshRenderer>();
            var cardText = card.AddComponent<CardText>();
            cardText.suitTitle = Label("CardSuit", card);
            cardText.title = Label("CardTitle", card);
            cardText.text = Label("CardText", card);
            bigCards.cardPrefabs.Add(card);
        }
        // One render entry per suit 0 to 3, each with a new empty Material named Naipe plus the
        // suit's enum name.
        for (int s = 0; s < 4; s++)
            bigCards.cardRenderData.Add(new CardRenderData { suit = (SuitType)s, material = new Material { name = "Naipe" + (SuitType)s } });

        GameObject debug = Node("Debug");
        debug.AddComponent<FPSdisplay>();
        debug.AddComponent<TimeController>();

        GameObject canvas = Node("Canvas");
        var screens = Add<ScreenManager>("ScreenManager");
        // The overlay is registered with the ScreenManager before any screen is built.
        BuildOverlay(canvas, screens);
        GameObject topBar = Node("TopBar", canvas);
        // ForceUpdateMoney receives the Saldo label on the top bar through its field moneyDispla.
        topBar.AddComponent<ForceUpdateMoney>().moneyDispla = Label("Saldo", topBar);
        // The side panel must exist before the Hamburger button, because that button's listener is
        // bound to this instance's ToggleSideMenu.
        var side = BuildSidePanel(canvas, screens);
        Btn("Hamburger", topBar, side.ToggleSideMenu);

        GameObject menu = Node("MenuScreen", canvas);
        var nameAndMoney = menu.AddComponent<SetNameAndMoney>();
        nameAndMoney.userName = Label("UserName", menu);
        nameAndMoney.userMoney = Label("UserMoney", menu);
        // Each lambda captures screens and passes one Screens value to GoToScreen when clicked;
        // the side panel repeats several of these targets.
        Btn("Jogar", menu, () => screens.GoToScreen(Screens.Jogar));
        Btn("Treinar", menu, () => screens.GoToScreen(Screens.Treinar));
        Btn("Perfil", menu, () => screens.GoToScreen(Screens.User));
        Btn("MeusNaipes", menu, () => screens.GoToScreen(Screens.MeusNaipes));
        Btn("Ranking", menu, () => screens.GoToScreen(Screens.Ranking));
        Btn("MaterialEstudo", menu, () => screens.GoToScreen(Screens.MaterialEstudo));
        Btn("Configs", menu, () => screens.GoToScreen(Screens.Configs));
        screens.menuScreen = menu;

        // The swipe screen is created inactive and early, because the cards, suits and voting
        // builders below keep a reference to it.
        var swipe = Add<CardSwipeScreen>("CardSwipeScreen", canvas, false);
        swipe.cardPosition = Node("CardPosition", swipe.gameObject).transform;
        Btn("Proxima", swipe.gameObject, swipe.Next);
        Btn("Anterior", swipe.gameObject, swipe.Previous);
        Btn("Voltar", swipe.gameObject, swipe.Back);
        screens.cardSwipeScreen = swipe.gameObject;

        screens.userScreen = BuildUserScreen(canvas, screens);
        screens.charSelectScreen = BuildCharacterSelection(canvas);
        // BuildMyCards returns the component rather than its object, because BuildMySuits needs
        // the MyCardsScreen itself.
        var cardsScreen = BuildMyCards(canvas, swipe);
        screens.meusNaipesCardsScreen = cardsScreen.gameObject;
        screens.meusNaipesScreen = BuildMySuits(canvas, cardsScreen, swipe);
        screens.votingScreen = BuildVoting(canvas, swipe);
        screens.ranking = BuildRanking(canvas, prefabs);
        screens.materialEstudo = BuildStudyChooser(canvas);
        screens.leituraEstudo = BuildStudyScreen<ReadStudyScreen>(canvas, prefabs, "LeituraEstudoScreen");
        screens.videoEstudo = BuildStudyScreen<VideoStudyScreen>(canvas, prefabs, "VideoEstudoScreen");
        // These five screens are each only an inactive node holding a title label.
        screens.loginScreen = TitledScreen(canvas, "LoginScreen", "Entrar");
        screens.tutMaos = TitledScreen(canvas, "TutMaosScreen", "Mãos do pôquer");
        screens.tutRegras = TitledScreen(canvas, "TutRegrasScreen", "Regras");
        screens.tutorial = TitledScreen(canvas, "TutorialScreen", "Tutorial");
        screens.help = TitledScreen(canvas, "HelpScreen", "Ajuda");
    }

    /// <summary>
    /// Creates an inactive child of the canvas with one label named name plus Title; HelpScreen,
    /// for example, gets HelpScreenTitle showing Ajuda.
    /// </summary>
    static GameObject TitledScreen(GameObject canvas, string name, string title)
    {
        GameObject screen = Node(name, canvas, false);
        Label(name + "Title", screen, title);
        return screen;
    }

    /// <summary>
    /// Creates the OverlayController with its cover and three modals, all inactive except the
    /// controller's own node, and hands it to the ScreenManager.
    /// </summary>
    static void BuildOverlay(GameObject canvas, ScreenManager screens)
    {
        var overlay = Add<OverlayController>("Overlay", canvas);
        screens.overlayController = overlay;
        overlay.cover = Add<CanvasGroup>("Cover", overlay.gameObject, false);
        // The cover starts fully transparent as well as inactive.
        overlay.cover.alpha = 0;

        overlay.soonModal = Node("SoonModal", overlay.gameObject, false);
        Label("SoonText", overlay.soonModal, "Em breve!");
        // Closing deactivates the modal object directly, without going through the controller.
        Btn("FecharEmBreve", overlay.soonModal, () => overlay.soonModal.SetActive(false));

        overlay.loadModal = Node("LoadModal", overlay.gameObject, false);
        Label("LoadText", overlay.loadModal, "Carregando...");

        overlay.studyModal = Node("StudyModal", overlay.gameObject, false);
        overlay.studyChips = Label("StudyChips", overlay.studyModal);
        overlay.studyName = Label("StudyName", overlay.studyModal);
        overlay.studyConfirmButton = Btn("ConfirmarEstudo", overlay.studyModal);
        Btn("FecharEstudo", overlay.studyModal, () => overlay.studyModal.SetActive(false));
    }

    /// <summary>
    /// Builds the slide-out menu parked at x = -650 with a CanvasGroup that neither blocks raycasts
    /// nor is interactable. Session.ReceivesClicks walks up the parents and rejects any click under
    /// such a group, so these buttons take no click while the flags stay off.
    /// </summary>
    static SidePanelController BuildSidePanel(GameObject canvas, ScreenManager screens)
    {
        var side = Add<SidePanelController>("SidePanel", canvas);
        screens.sidePanelController = side;
        side.sidePanel = Node("SideMenu", side.gameObject);
        side.sidePanel.transform.localPosition = new Vector3(-650, 0, 0);
        side.sidePanelGroup = side.sidePanel.AddComponent<CanvasGroup>();
        side.sidePanelGroup.interactable = false;
        side.sidePanelGroup.blocksRaycasts = false;
        // The OutQuad ease and 0.3 second duration are only stored on the controller; this builder
        // starts no tween.
        side.easeType = Ease.OutQuad;
        side.duration = .3f;
        GameObject menu = side.sidePanel;
        Btn("MenuInicio", menu, () => screens.GoToScreen(Screens.Menu));
        Btn("MenuPerfil", menu, () => screens.GoToScreen(Screens.User));
        Btn("MenuNaipes", menu, () => screens.GoToScreen(Screens.MeusNaipes));
        Btn("MenuRanking", menu, () => screens.GoToScreen(Screens.Ranking));
        Btn("MenuEstudo", menu, () => screens.GoToScreen(Screens.MaterialEstudo));
        Btn("MenuTutorial", menu, () => screens.GoToScreen(Screens.Tutorial));
        Btn("MenuAjuda", menu, () => screens.GoToScreen(Screens.Help));
        Btn("MenuConfig", menu, () => screens.GoToScreen(Screens.Configs));
        Btn("MenuFechar", menu, side.ToggleSideMenu);
        return side;
    }

    /// <summary>
    /// Builds the inactive profile screen: animated bars and counters, a character card, a
    /// change-character button, and a badge popup opened by three medal buttons.
    /// </summary>
    static GameObject BuildUserScreen(GameObject canvas, ScreenManager screens)
    {
        GameObject screen = Node("UserScreen", canvas, false);
        var user = screen.AddComponent<UserScreen>();
        // Each bar is a DOTFillTo on its own node targeting an Image on a sibling node. Tween
        // takes the amount third and the duration fourth, so these bars get amount 0 over 1
        // second, and performanceFill gets amount 0 over 2 seconds.
        user.diamondFill = Tween<DOTFillTo, Image, float>(Node("FillOuros", screen), Add<Image>("BarraOuros", screen), 0, 1);
        user.spadeFill = Tween<DOTFillTo, Image, float>(Node("FillEspadas", screen), Add<Image>("BarraEspadas", screen), 0, 1);
        user.heartsFill = Tween<DOTFillTo, Image, float>(Node("FillCopas", screen), Add<Image>("BarraCopas", screen), 0, 1);
        user.clubsFill = Tween<DOTFillTo, Image, float>(Node("FillPaus", screen), Add<Image>("BarraPaus", screen), 0, 1);
        user.performanceFill = Tween<DOTFillTo, Image, float>(Node("FillDesempenho", screen), Add<Image>("BarraDesempenho", screen), 0, 2);
        user.performanceWin = Label("PercentualVitorias", screen);
        user.performanceLose = Label("PercentualDerrotas", screen);
        user.studyContent = Tween<DOTFillTo, Image, float>(Node("FillEstudo", screen), Add<Image>("BarraEstudo", screen), 0, 1);
        // Counters use DOTIntToText on a Text label, again with amount 0 over 1 second.
        user.wins = Tween<DOTIntToText, Text, int>(Node("ContaVitorias", screen), Label("Vitorias", screen), 0, 1);
        user.loses = Tween<DOTIntToText, Text, int>(Node("ContaDerrotas", screen), Label("Derrotas", screen), 0, 1);
        user.unlockedCards = Tween<DOTIntToText, Text, int>(Node("ContaCartas", screen), Label("CartasLiberadas", screen), 0, 1);
        user.likes = Tween<DOTIntToText, Text, int>(Node("ContaLikes", screen), Label("Likes", screen), 0, 1);
        user.characterCard = Node("CharacterCard", screen);
        Btn("TrocarPersonagem", screen, user.GoToAvatarChoice);

        // The popup starts inactive; Title_Completed is green and Title_Incomplete red, each at
        // 0.6 intensity.
        var badges = Add<BadgeScreen>("BadgePopup", screen, false);
        badges.Title_Completed = new Color(0, 0.6f, 0);
        badges.Title_Incomplete = new Color(0.6f, 0, 0);
        badges.Title = Label("BadgeTitle", badges.gameObject);
        badges.Description = Label("BadgeDescription", badges.gameObject);
        badges.Badge = Add<Image>("BadgeImage", badges.gameObject);
        Btn("FecharBadge", badges.gameObject, badges.Close);
        // Description i belongs to badge i and to medal button i. The same order decides which
        // button image lands in badge_AllNaipes, badge_AnyNaipes and badge_Likes below.
        string[] descriptions = { "Libere todas as cartas de todos os naipes.", "Libere todas as cartas de um naipe.", "Receba 255 likes nas votações." };
        var buttons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // index copies i for the lambda: C# shares one i across all iterations of a for loop,
            // so capturing i directly would make every medal call OpenBadge(3) once the loop ends.
            int index = i;
            badges.badges.Add(new Badge { Sprite = Blank("Medalha" + i), Description = descriptions[i] });
            // Btn adds listeners in argument order, so a click runs CheckBadges before
            // OpenBadge(index).
            buttons[i] = Btn("Medalha" + i, screen, badges.CheckBadges, () => badges.OpenBadge(index)).GetComponent<Image>();
        }
        badges.badge_AllNaipes = buttons[0];
        badges.badge_AnyNaipes = buttons[1];
        badges.badge_Likes = buttons[2];
        return screen;
    }

    /// <summary>
    /// Builds an inactive screen with one button per character name. Each button carries a
    /// SelectCharButton that points back at the screen, takes the name's index as its id, and has
    /// its Go as the click listener.
    /// </summary>
    static GameObject BuildCharacterSelection(GameObject canvas)
    {
        var selection = Add<CharacterSelectionScreen>("CharSelectScreen", canvas, false);
        for (int i = 0; i < characterNames.Length; i++)
        {
            Button button = Btn(characterNames[i], selection.gameObject);
            var select = button.gameObject.AddComponent<SelectCharButton>();
            select.selectionScreen = selection;
            select.id = i;
            button.onClick.AddListener(select.Go);
        }
        return selection.gameObject;
    }

    /// <summary>
    /// Builds 52 card nodes, 13 per suit, in four inactive containers named Cartas plus the suit
    /// name. Each card has a CardSelector for its suit and CardType and a disabled BoxCollider.
    /// Session.Click sends OnMouseDown only to an enabled collider, so these cards take no click as
    /// built.
    /// </summary>
    static MyCardsScreen BuildMyCards(GameObject canvas, CardSwipeScreen swipe)
    {
        var cards = Add<MyCardsScreen>("MeusNaipesCardsScreen", canvas, false);
        cards.swipeScreen = swipe;
        cards.title = Label("SuitTitle", cards.gameObject);
        var lists = new List<GameObject>[4];
        var containers = new GameObject[4];
        for (int s = 0; s < 4; s++)
        {
            lists[s] = new List<GameObject>();
            containers[s] = Node("Cartas" + suitNames[s], cards.gameObject, false);
            for (int c = 0; c < 13; c++)
            {
                GameObject card = Node(suitNames[s] + "_" + (CardType)c, containers[s]);
                var selector = card.AddComponent<CardSelector>();
                selector.suitType = (SuitType)s;
                selector.cardType = (CardType)c;
                card.AddComponent<BoxCollider>().enabled = false;
                lists[s].Add(card);
            }
        }
        // Positions 0 to 3 go to hearts, diamonds, clubs and spades, following the order of
        // suitNames.
        cards.hearts = lists[0];
        cards.diamonds = lists[1];
        cards.clubs = lists[2];
        cards.spades = lists[3];
        cards.heartsContainer = containers[0];
        cards.diamondsContainer = containers[1];
        cards.clubsContainer = containers[2];
        cards.spadesContainer = containers[3];
        // The screen keeps each Mini button's Image, and a click calls the Select method for that
        // suit.
        cards.heartsSmallCard = Btn("MiniCopas", cards.gameObject, cards.SelectHearts).GetComponent<Image>();
        cards.diamondsSmallCard = Btn("MiniOuros", cards.gameObject, cards.SelectDiamonds).GetComponent<Image>();
        cards.clubsSmallCard = Btn("MiniPaus", cards.gameObject, cards.SelectClubs).GetComponent<Image>();
        cards.spadesSmallCard = Btn("MiniEspadas", cards.gameObject, cards.SelectSpades).GetComponent<Image>();
        return cards;
    }

    /// <summary>
    /// Builds the inactive suit list with four name labels and four buttons. Each SelectSuitButton
    /// is given only its SuitType, taken from the same index as suitNames.
    /// </summary>
    static GameObject BuildMySuits(GameObject canvas, MyCardsScreen cards, CardSwipeScreen swipe)
    {
        var suits = Add<MySuitsScreen>("MeusNaipesScreen", canvas, false);
        suits.cardScreen = cards;
        suits.swipeScreen = swipe;
        suits.Hearts = Label("NomeCopas", suits.gameObject);
        suits.Diamonds = Label("NomeOuros", suits.gameObject);
        suits.Clubs = Label("NomePaus", suits.gameObject);
        suits.Spades = Label("NomeEspadas", suits.gameObject);
        for (int s = 0; s < 4; s++)
        {
            Button button = Btn("Naipe" + suitNames[s], suits.gameObject);
            var select = button.gameObject.AddComponent<SelectSuitButton>();
            select.suit = (SuitType)s;
            button.onClick.AddListener(select.Go);
        }
        return suits.gameObject;
    }

    /// <summary>
    /// Builds the inactive two-player voting screen. centerPosition doubles as cardContainer and as
    /// the only entry of list1, while list2 to list5 start empty.
    /// </summary>
    static GameObject BuildVoting(GameObject canvas, CardSwipeScreen swipe)
    {
        var voting = Add<VotingScreen>("VotingScreen", canvas, false);
        GameObject screen = voting.gameObject;
        voting.swipeScreen = swipe;
        voting.cardScale = Vector3.one;
        voting.centerPosition = Node("Centro", screen).transform;
        voting.cardContainer = voting.centerPosition;
        voting.list1 = new List<Transform> { voting.centerPosition };
        voting.list2 = new List<Transform>();
        voting.list3 = new List<Transform>();
        voting.list4 = new List<Transform>();
        voting.list5 = new List<Transform>();

        GameObject player1 = Node("Jogador1", screen);
        GameObject player2 = Node("Jogador2", screen);
        voting.player1CanvasGroup = player1.AddComponent<CanvasGroup>();
        voting.player2CanvasGroup = player2.AddComponent<CanvasGroup>();
        voting.player1YellowBox = Add<Image>("Destaque1", player1);
        voting.player2YellowBox = Add<Image>("Destaque2", player2);
        voting.player1CardContainer = Node("Cartas1", player1).transform;
        voting.player2CardContainer = Node("Cartas2", player2).transform;
        voting.leftArrow = Node("SetaEsquerda", screen);
        voting.rightArrow = Node("SetaDireita", screen);
        voting.winnerName = Label("NomeVencedor", player1);
        voting.runnersName = Label("NomeSegundo", player2);
        voting.winnersRoundAvatar = Add<Image>("BolaVencedor", player1);
        voting.runnersRoundAvatar = Add<Image>("BolaSegundo", player2);
        Btn("SelecionarP1", player1, voting.SelectP1);
        Btn("SelecionarP2", player2, voting.SelectP2);
        voting.player1Button = (RectTransform)Btn("ZoomP1", player1, voting.ZoomInCardsP1).transform;
        voting.player2Button = (RectTransform)Btn("ZoomP2", player2, voting.ZoomInCardsP2).transform;
        voting.likeButton = Btn("Votar", screen, voting.Vote).GetComponent<Image>();

        voting.leftBalls = new List<GameObject>();
        voting.rightBalls = new List<GameObject>();
        // Five +1 labels per side: VotoEsquerda0 to 4 under player 1 and VotoDireita0 to 4 under
        // player 2.
        for (int i = 0; i < 5; i++)
        {
            voting.leftBalls.Add(Label("VotoEsquerda" + i, player1, "+1").gameObject);
            voting.rightBalls.Add(Label("VotoDireita" + i, player2, "+1").gameObject);
        }

        voting.faixa = Node("Faixa", screen, false);
        voting.faixaWinnerName = Label("FaixaVencedor", voting.faixa);

        voting.Dialogue = Node("DialogoTreino", screen, false);
        Label("DialogoTreinoTexto", voting.Dialogue, "Vote na jogada que melhor resolveu o desafio.");
        // The close lambda captures this local rather than voting, so it holds the object itself
        // instead of reading the Dialogue field at click time.
        GameObject trainingDialogue = voting.Dialogue;
        Btn("FecharDialogo", voting.Dialogue, () => trainingDialogue.SetActive(false));

        GameObject challenge = Node("DesafioVotacao", screen);
        challenge.AddComponent<SetDesafioVoting>().desafioText = Label("DesafioVotacaoTexto", challenge);
        // The timer starts from 30, and its label is preset to the same value.
        var timer = Add<VotingTimer>("Cronometro", screen);
        timer.circle = Add<Image>("CronometroCirculo", timer.gameObject);
        timer.text = Label("CronometroTexto", timer.gameObject, "30");
        timer.timer = 30;
        return screen;
    }

    /// <summary>
    /// The rank row template is built under prefabs first, because the screen keeps it as
    /// rankLinePrefab.
    /// </summary>
    static GameObject BuildRanking(GameObject canvas, GameObject prefabs)
    {
        GameObject row = Node("RankRow", prefabs);
        var rankRow = row.AddComponent<RankRow>();
        rankRow.rankText = Label("RankPosicao", row);
        rankRow.nameText = Label("RankNome", row);
        rankRow.valueText = Label("RankValor", row);
        rankRow.avatar = Add<Image>("RankAvatar", row);

        var ranking = Add<RankingScreen>("RankingScreen", canvas, false);
        GameObject screen = ranking.gameObject;
        ranking.rankLinePrefab = row;
        ranking.Score = Node("ListaPontos", screen);
        // ListaLikes and ListaSolucoes start inactive, so only the ListaPontos list shows when the
        // screen opens.
        ranking.Likes = Node("ListaLikes", screen, false);
        ranking.Solucoes = Node("ListaSolucoes", screen, false);
        ranking.container = Node("LinhasPontos", ranking.Score);
        ranking.likesContainer = Node("LinhasLikes", ranking.Likes);
        ranking.solucoesContainer = Node("LinhasSolucoes", ranking.Solucoes);
        Btn("AbaPontos", screen, ranking.SelectScore);
        Btn("AbaLikes", screen, ranking.SelectLikes);
        Btn("AbaSolucoes", screen, ranking.SelectSolucoes);
        return screen;
    }

    /// <summary>
    /// Builds the inactive study chooser with two choices; indexes 0 and 1 are cast to
    /// SelectStudyType.StudyType for Leitura and Video, in that order.
    /// </summary>
    static GameObject BuildStudyChooser(GameObject canvas)
    {
        GameObject screen = Node("MaterialEstudoScreen", canvas, false);
        screen.AddComponent<SelectStudyScreen>();
        string[] names = { "Leitura", "Video" };
        for (int i = 0; i < 2; i++)
        {
            GameObject choice = Node(names[i], screen);
            choice.AddComponent<SelectStudyType>().studyType = (SelectStudyType.StudyType)i;
            // These choices have no Button, so Session.Click reaches them through the enabled
            // BoxCollider and sends OnMouseDown.
            choice.AddComponent<BoxCollider>();
        }
        return screen;
    }

    /// <summary>
    /// Builds one study screen of type T, plus its own card template and spacer under prefabs. T is
    /// added to the screen and then matched by type to fill its fields; a T that is neither
    /// ReadStudyScreen nor VideoStudyScreen is added with none of these fields set.
    /// </summary>
    static GameObject BuildStudyScreen<T>(GameObject canvas, GameObject prefabs, string name) where T : MonoBehaviour
    {
        GameObject card = Node(name + "Card", prefabs);
        var studyCard = card.AddComponent<StudyCard>();
        studyCard.chipValue = Label("StudyCardChips", card);
        studyCard.title = Label("StudyCardTitle", card);
        studyCard.image = Add<Image>("StudyCardImage", card);
        // The card template starts at alpha 0 and carries a DOTCanvasGroupAlpha with amount 1 over
        // 0.5 seconds.
        var group = card.AddComponent<CanvasGroup>();
        group.alpha = 0;
        Tween<DOTCanvasGroupAlpha, CanvasGroup, float>(card, group, 1, .5f);
        card.AddComponent<Button>().onClick.AddListener(studyCard.Click);
        GameObject invisible = Node(name + "Spacer", prefabs);

        GameObject screen = Node(name, canvas, false);
        screen.AddComponent<TrackStudyTime>();
        GameObject row = Node("Cards", screen);
        row.AddComponent<HorizontalLayoutGroup>();
        var scroll = screen.AddComponent<ScrollRect>();
        Image hamburger = Add<Image>("Hamburger" + name, screen);
        T study = screen.AddComponent<T>();
        // Both branches set the same five fields, because each one is reached through its own
        // concrete type.
        if (study is ReadStudyScreen read)
        {
            read.cardPrefab = card;
            read.parentObj = row.transform;
            read.invisibleCard = invisible;
            read.scroolRect = scroll;
            read.hamburgerMenu = hamburger;
        }
        else if (study is VideoStudyScreen video)
        {
            video.cardPrefab = card;
            video.parentObj = row.transform;
            video.invisibleCard = invisible;
            video.scroolRect = scroll;
            video.hamburgerMenu = hamburger;
        }
        return screen;
    }
}
