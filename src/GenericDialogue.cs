using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A seat's speech bubble for the generic notices of AI moves.
/// </summary>
public class GenericDialogue : MonoBehaviour
{
    public Text text;
}
