using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one run: registers the scenes, loads scene 0 and takes the user's
/// commands, answering each with the texts that changed.
/// </summary>
public class Session
{
    /// <summary>
    /// What each text showed at the last answer; a text out of sight is forgotten, so it is shown
    /// again when it reappears.
    /// </summary>
    Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    readonly Dictionary<Rect, string> shownLabels = new Dictionary<Rect, string>();

    public Session()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs one command line and returns the changed texts as "name: text".
    /// </summary>
    public List<string> Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (command)
        {
            case "click":
                Click(argument);
                Simulation.Step();
                break;
            case "slide":
                int split = argument.LastIndexOf(' ');
                Slide(argument.Substring(0, split), float.Parse(argument.Substring(split + 1), CultureInfo.InvariantCulture));
                Simulation.Step();
                break;
            case "wait":
                Simulation.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "":
                break;
            default:
                Console.WriteLine("Unknown command: " + line + " (click NAME, slide NAME VALUE, wait SECONDS)");
                break;
        }
        return ChangedTexts();
    }

    /// <summary>
    /// A button is pressed where it stands; else an enabled collider gets OnMouseDown. A canvas
    /// group that blocks no raycasts, as the closed side menu, lets no click through.
    /// </summary>
    void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null || !ReceivesClicks(go.transform))
        {
            Console.WriteLine("Nothing to click named " + name);
            return;
        }
        Input.mousePosition = go.transform.position;
        Button button = go.GetComponent<Button>();
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (button != null && button.interactable)
            button.onClick.Invoke();
        else if (box != null && box.enabled)
            go.SendMessage("OnMouseDown");
        else
            Console.WriteLine(name + " takes no click");
    }

    static bool ReceivesClicks(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && (!group.blocksRaycasts || !group.interactable))
                return false;
            if (group != null && group.ignoreParentGroups)
                return true;
        }
        return true;
    }

    void Slide(string name, float value)
    {
        GameObject go = GameObject.Find(name);
        Slider slider = go == null ? null : go.GetComponent<Slider>();
        if (slider == null)
            Console.WriteLine("No slider named " + name);
        else
            slider.value = value;
    }

    List<string> ChangedTexts()
    {
        var lines = new List<string>();
        var visible = new Dictionary<Text, string>();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            bool seen = shownTexts.TryGetValue(t, out string before);
            if (seen ? before != t.text : t.text != "")
                lines.Add(t.name + ": " + t.text);
            visible[t] = t.text;
        }
        shownTexts = visible;
        foreach (var label in GUI.labels)
        {
            if (!shownLabels.TryGetValue(label.Key, out string before) || before != label.Value)
                lines.Add("GUI.Label: " + label.Value);
            shownLabels[label.Key] = label.Value;
        }
        return lines;
    }
}
