using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows scripted table lines in a box for a few seconds. Scenes without one simply skip dialogue.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    private static DialogueManager instance;

    public GameObject dialogueBox;
    public Text dialogueText;
    public List<string> lines = new List<string>();

    private const float ShowTime = 5f;
    private Coroutine hideRoutine;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Shows lines[id] and returns true; returns false when no DialogueManager is in the scene.
    /// </summary>
    public static bool playDialogue(int id)
    {
        if (instance == null)
            return false;

        instance.Show(id);
        return true;
    }

    private void Show(int id)
    {
        dialogueBox.SetActive(true);
        dialogueText.text = lines[id];

        // A newer line restarts the timer.
        if (hideRoutine != null)
            StopCoroutine(hideRoutine);
        hideRoutine = StartCoroutine(HideAfterDelay());
    }

    private IEnumerator HideAfterDelay()
    {
        yield return new WaitForSeconds(ShowTime);
        dialogueBox.SetActive(false);
        hideRoutine = null;
    }
}
