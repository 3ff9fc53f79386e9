/*
 * A Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class SelectStudyButton : MonoBehaviour
{
    void Start ()
    {
    }
	
	void Update ()
    {
		
	}
}
