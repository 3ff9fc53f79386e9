using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade cover used between screens, plus the "soon", loading and study modals.
/// </summary>
public class OverlayController : MonoBehaviour
{
    public static OverlayController Instance;

    [Header("Fade")]
    public CanvasGroup cover;
    public float fadeDuration = .3f;

    [Header("Modals")]
    public GameObject soonModal;
    public GameObject loadModal;

    [Header("Study Modal")]
    public GameObject studyModal;
    public Text studyChips;
    public Text studyName;
    public Button studyConfirmButton;

    private Tween fadeOutTween;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Fades the cover in and calls back once the screen is fully covered.
    /// </summary>
    public void FadeIn(Action callback)
    {
        // A fade-out still running would hide the cover after this fade-in.
        if (fadeOutTween != null)
        {
            fadeOutTween.Kill();
            fadeOutTween = null;
        }

        cover.gameObject.SetActive(true);
        cover.DOFade(1, fadeDuration).OnComplete(() => callback());
    }

    public void FadeIn(Action<Screens, ScreenTransitionData> callback, Screens screen, ScreenTransitionData data)
    {
        FadeIn(() => callback(screen, data));
    }

    public void FadeOut()
    {
        fadeOutTween = cover.DOFade(0, fadeDuration).OnComplete(() =>
        {
            cover.gameObject.SetActive(false);
            fadeOutTween = null;
        });
    }

    public void ShowSoonModal()
    {
        soonModal.SetActive(true);
    }

    public void ShowLoadModal()
    {
        loadModal.SetActive(true);
    }

    public void HideLoadModal()
    {
        loadModal.SetActive(false);
    }

    /// <summary>
    /// Confirming runs onConfirm and closes the modal; listeners from earlier calls are dropped.
    /// </summary>
    public void ShowStudyModal(string chips, string name, UnityAction onConfirm)
    {
        studyChips.text = chips;
        studyName.text = name;

        studyConfirmButton.onClick.RemoveAllListeners();
        studyConfirmButton.onClick.AddListener(() =>
        {
            onConfirm();
            studyModal.SetActive(false);
        });

        studyModal.SetActive(true);
    }
}
