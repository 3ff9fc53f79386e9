/*
 * Central navigator. It maps Screens values to GameObjects, and GoToScreen fades the overlay,
 * deactivates every mapped screen, activates the target, passes it optional transition data and
 * notifies it through IScreen. Entering Jogar or Treinar instead loads the Main or Training scene
 * additively, and leaving either unloads that scene before continuing. currentScreen and
 * gameAfterUnload carry the game mode across the fade callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using System.Linq;

public class ScreenManager : MonoBehaviour {

    public static ScreenManager Instance;

    public SidePanelController sidePanelController;
    public OverlayController overlayController;

    [Header("Screens")]
    public GameObject menuScreen;
    public GameObject userScreen;
    public GameObject meusNaipesScreen;
    public GameObject meusNaipesCardsScreen;
    public GameObject votingScreen;
    public GameObject cardSwipeScreen;
    public GameObject loginScreen;
    public GameObject charSelectScreen;
    public GameObject materialEstudo;
    public GameObject videoEstudo;
    public GameObject leituraEstudo;
    public GameObject ranking;
    public GameObject tutMaos;
    public GameObject tutRegras;
    public GameObject tutorial;
    public GameObject help;

    public Screens currentScreen;

    [Header("Prefabs")]
    public GameObject votingScreenPrefab;

    /// <summary>
    /// Distinct keys may share one GameObject: Voting and CardSwipe both map to votingScreen, and
    /// MeusNaipesCards and Jogar both map to meusNaipesCardsScreen. Treinar has no entry.
    /// </summary>
    private Dictionary<Screens, GameObject> screenDict; 

    /// <summary>
    /// Requests for these screens show the soon modal; Treinar is listed but exempted in
    /// GoToScreen.
    /// </summary>
    private List<Screens> disabledScreens;

    /// <summary>
    /// Game mode to enter once the current one is unloaded; None means no game is pending.
    /// </summary>
    private Screens gameAfterUnload = Screens.None;

    void Awake() {
        Instance = this;
        screenDict = new Dictionary<Screens, GameObject>() {
            { Screens.Menu, menuScreen },
            { Screens.User, userScreen },
            { Screens.MeusNaipes, meusNaipesScreen },
            { Screens.MeusNaipesCards, meusNaipesCardsScreen },
            { Screens.Voting, votingScreen },
            { Screens.CardSwipe, votingScreen },
            { Screens.Jogar, meusNaipesCardsScreen },
            { Screens.Login, loginScreen},
            { Screens.CharSelect, charSelectScreen},
            { Screens.MaterialEstudo, materialEstudo},
            { Screens.VideoEstudo, videoEstudo},
            { Screens.LeituraEstudo, leituraEstudo},
            { Screens.Ranking, ranking},
            { Screens.TutMaos, tutMaos},
            { Screens.TutRegras, tutRegras},
            { Screens.Tutorial, tutorial},
            { Screens.Help, help}
        };
    }

	// Use this for initialization
	public void Start () {
        overlayController = OverlayController.Instance;
        sidePanelController = SidePanelController.Instance;

        // Screens that shouldnt work yet
        disabledScreens = new List<Screens> { Screens.Treinar, Screens.Configs };

        // Screens already active at startup never pass through FadeFinished, so they are notified
        // here. A GameObject listed under two keys is notified once per key.
        foreach (KeyValuePair<Screens, GameObject> screen in screenDict) {
            if (screen.Value.activeInHierarchy) {
                IScreen enabledScreen = screen.Value.GetComponent<IScreen>();
                if (enabledScreen != null) {
                    enabledScreen.OnScreenEnabled();
                }
            }
        }

	}

    /// <summary>
    /// Treinar bypasses both "soon" checks. Leaving a game fades to UnloadGame, which sets
    /// currentScreen to None, and then also requests the normal fade to the target, or, for another
    /// game, enters it once unloaded. Entering a game records it as currentScreen and fades only to
    /// LoadGame.
    /// </summary>
    public void GoToScreen(Screens screenToLoad, ScreenTransitionData data = null) {
        sidePanelController.ForceHideSideMenu();
        if (disabledScreens.Contains(screenToLoad) && screenToLoad != Screens.Treinar) {
            overlayController.ShowSoonModal();
            return;
        }

        if (!screenDict.ContainsKey(screenToLoad) && screenToLoad != Screens.Treinar) {
            overlayController.ShowSoonModal();
            return;
        }

        // Example: while in Jogar, a request for Treinar queues Treinar and unloads Main.
        // InternalUnloadGame then sets None and calls GoToScreen(Treinar), which now takes the
        // else branch, records Treinar and loads Training.
        if (currentScreen == Screens.Jogar || currentScreen == Screens.Treinar) {
            overlayController.FadeIn(UnloadGame);
            if (screenToLoad == Screens.Jogar || screenToLoad == Screens.Treinar) {
                gameAfterUnload = screenToLoad;
                return;
            }
        } else {
            currentScreen = screenToLoad;
            if (screenToLoad == Screens.Jogar || screenToLoad == Screens.Treinar) {
                overlayController.FadeIn(LoadGame);
                return;
            }
        }

        overlayController.FadeIn(FadeFinished, screenToLoad, data);
    }    

    private void DisableAllScreen() {
        foreach(KeyValuePair<Screens, GameObject> screen in screenDict) {
            screen.Value.SetActive(false);
        }
    }

    /// <summary>
    /// Every screen is deactivated first so that only the target stays on. The target is activated
    /// before ReceiveData, so its Awake and OnEnable have already run; OnScreenEnabled follows, and
    /// the overlay fades out last. Passing data requires a BaseScreen component on the target.
    /// </summary>
    private void FadeFinished(Screens screen, ScreenTransitionData data = null) {
        DisableAllScreen();
        GameObject screenToActivate = screenDict[screen];
        screenToActivate.SetActive(true);
        if (data != null) {
            BaseScreen baseScreen = screenDict[screen].GetComponent<BaseScreen>();
            baseScreen.ReceiveData(data);
        }

        IScreen enabledScreen = screenToActivate.GetComponent<IScreen>();
        if (enabledScreen != null) {
            enabledScreen.OnScreenEnabled();
        }
        overlayController.FadeOut();
    }

    public void LoadGame() {
        StartCoroutine(InternalLoadGame());
    }

    IEnumerator InternalLoadGame() {

        string sceneName = "Main";

        // GoToScreen set currentScreen to the game mode before this fade, and that value picks the
        // scene.
        if (currentScreen == Screens.Treinar) {
            sceneName = "Training";
        }
        // Additive loading keeps the menu scene and its screens alive alongside the game.
        yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        overlayController.FadeOut();
    }

    

    public void UnloadGame() {
        StartCoroutine(InternalUnloadGame());
    }

    IEnumerator InternalUnloadGame() {

        string sceneName = "Main";
        if (currentScreen == Screens.Treinar) {
            Debug.LogWarning("Training");
            sceneName = "Training";
        }

        // The scene is unloaded only if it is loaded, so a call with no game scene just resets
        // state and fades out.
        if (SceneManager.GetSceneByName(sceneName).isLoaded) {
            yield return SceneManager.UnloadSceneAsync(sceneName);
        }

        // Reset before the pending game is requested, so GoToScreen takes its entering branch.
        currentScreen = Screens.None;
        overlayController.FadeOut();
        if (gameAfterUnload != Screens.None) {
            GoToScreen(gameAfterUnload);
            gameAfterUnload = Screens.None;
        }
    }
}

/// <summary>
/// Empty base for per-screen payloads; receivers cast it to their own subclass, such as
/// MyCardsScreenTransitionData.
/// </summary>
public class ScreenTransitionData {

}
