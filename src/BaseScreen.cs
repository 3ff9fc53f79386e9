using UnityEngine;

/// <summary>
/// Base for screens that accept data from ScreenManager when they are shown.
/// </summary>
public class BaseScreen : MonoBehaviour
{
    public virtual void ReceiveData(ScreenTransitionData data)
    {
    }
}
