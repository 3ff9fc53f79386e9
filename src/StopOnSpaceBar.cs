/*
 * Checks every frame whether the space bar was just pressed.
 */
using UnityEngine;

public class StopOnSpaceBar : MonoBehaviour
{
	void Update ()
	{
        if (Input.GetKeyDown(KeyCode.Space))
        {
        }
	}
}
