/*
 * Forwards a message unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public static class Log
{
    public static void Msg(string message)
    {
        Debug.Log(message);
    }
}
