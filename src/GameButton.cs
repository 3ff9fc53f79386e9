/*
 * Broadcasts the move type set on this button through the shared static OnGameButtonPress event
 * when clicked. GameButtonEvent is the event type that carries that move.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameButtonEvent : UnityEvent<MoveType>
{

}

public class GameButton : MonoBehaviour
{
    public MoveType moveType;

    public void OnClick()
    {
        GameEvents.Interaction.OnGameButtonPress.Invoke(moveType);
    }
}
