/*
 * Writes the mouse position in pixels to the console every frame.
 */
using UnityEngine;

public class TestInput : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () 
	{
		Debug.Log (Input.mousePosition);
	}
}
