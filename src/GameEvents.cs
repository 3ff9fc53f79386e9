/*
 * Holds static UnityEvent instances, grouped into interaction and game flow, that components
 * invoke and subscribe to without references to each other. VoidEvent and FloatEvent are concrete
 * subclasses for events with no argument or a float argument.
 */
using UnityEngine;
using UnityEngine.Events;

public class VoidEvent : UnityEvent
{
}

public class FloatEvent : UnityEvent<float>
{
}


public class GameEvents : MonoBehaviour
{
    public class Interaction
    {
        public static GameButtonEvent OnGameButtonPress = new GameButtonEvent();

        public static FloatEvent OnBetSliderChange = new FloatEvent();
    }
    public class GameFlow
    {
        public static VoidEvent OnGameStarted = new VoidEvent();
        /// <summary>
        /// FlowController invokes this once betting on the river is finished.
        /// </summary>
        public static VoidEvent OnRiverFinished = new VoidEvent();
        public static VoidEvent OnGameEnded = new VoidEvent();
    }
}
