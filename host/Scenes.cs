/*
 * Holds the small builders every scene uses and registers the four scenes with SceneManager.
 * Indexes 2 and 3 both build the table, with the training flag off and on.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as Unity would load it from its editor file: the objects, the
/// game's components on them, their inspector values and the button wiring.
/// </summary>
public static partial class Scenes
{
    public const string PersonEmail = "jogador@empresa.com";

    public static void Register()
    {
        SceneManager.AddScene(0, "Splash", BuildSplash);
        SceneManager.AddScene(1, "Menu", BuildMenu);
        SceneManager.AddScene(2, "Main", () => BuildTable(false));
        SceneManager.AddScene(3, "Training", () => BuildTable(true));
    }

    /// <summary>
    /// Every node gets a RectTransform. Parenting with worldPositionStays false keeps the local
    /// values, and the active flag is applied after parenting.
    /// </summary>
    static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Labels default to empty text, and Session reports a newly seen Text only when its text is
    /// not empty.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Listeners are added in argument order; a call with no actions leaves the button for the
    /// caller to wire.
    /// </summary>
    static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        foreach (UnityAction call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    static Sprite Blank(string name)
    {
        // A blank 64 by 64 texture with a full-size rect, pivot at the bottom-left corner and 100
        // pixels per unit.
        var texture = new Texture2D(64, 64) { name = name };
        return Sprite.Create(texture, new Rect(0, 0, 64, 64), Vector2.zero, 100);
    }

    static T Tween<T, TTarget, TValue>(GameObject go, TTarget target, TValue amount, float duration) where T : DOTBase<TTarget, TValue>
    {
        T tween = go.AddComponent<T>();
        tween.target = target;
        tween.amount = amount;
        tween.duration = duration;
        return tween;
    }

    static void BuildSplash()
    {
        Add<SplashScreen>("Splash");
        Label("Loading", Node("Canvas"), "Carregando...");
        Add<AmazonTests>("AmazonTests");
    }
}
