/*
 * Gates Forward calls with a canClick flag that a coroutine clears, then restores one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlButtons : MonoBehaviour
{

    public Gameplay gamePlay;

    public bool canClick = true;

    public void Forward()
    {
        if (canClick)
            StartCoroutine("InternalForward");
    }

    IEnumerator InternalForward()
    {
        canClick = false;
        // The wait uses scaled game time, and any Forward call during it is ignored.
        yield return new WaitForSeconds(1f);
        canClick = true;
    }
}
