/*
 * Slides a side panel in and out with DOTween and switches its CanvasGroup input with it.
 * ToggleSideMenu picks ShowMenu or HideMenu from isShow, and ForceHideSideMenu always hides.
 * Showing moves the panel to local x 0 and hiding moves it to local x -650, each over duration
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

public class SidePanelController : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Awake overwrites this with each instance that wakes, so the last one awakened wins.
    /// </summary>
    public static SidePanelController Instance;

    private void Awake()
    {
        Instance = this;
    }
    #endregion

    /// <summary>
    /// Starts false, so the first ToggleSideMenu shows the panel; both paths keep it in step with
    /// the CanvasGroup flags.
    /// </summary>
    [SerializeField]
    private bool isShow = false;
    public GameObject sidePanel;
    public CanvasGroup sidePanelGroup;

    [Header("TweenData")]
    public Ease easeType;
    public float duration;

    public void ToggleSideMenu()
    {
        if (isShow)
            HideMenu();
        else
            ShowMenu();
    }

    private void ShowMenu()
    {
        // The canvas update waits for the tween to finish, so layout is rebuilt at the final
        // position.
        sidePanel.transform.DOLocalMoveX(0, duration).OnComplete(() =>
        {
            Canvas.ForceUpdateCanvases();
        });
        sidePanelGroup.interactable = true;
        sidePanelGroup.blocksRaycasts = true;
        // While shown, the panel's group stops inheriting parent CanvasGroup settings, so a parent
        // group cannot block its input.
        sidePanelGroup.ignoreParentGroups = true;
        isShow = true;

    }

    private void HideMenu()
    {
        // Input is cut at once while the slide is still running.
        sidePanel.transform.DOLocalMoveX(-650, duration);
        sidePanelGroup.interactable = false;
        sidePanelGroup.blocksRaycasts = false;
        sidePanelGroup.ignoreParentGroups = false;
        isShow = false;
        Canvas.ForceUpdateCanvases();
    }

    public void ForceHideSideMenu()
    {
        HideMenu();
    }

    public void InteractTest()
    {
        Debug.Log("Hmm");
    }

}
