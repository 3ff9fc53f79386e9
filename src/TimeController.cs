/*
 * Copies TimeScale into the global Time.timeScale every frame, so edits apply while running.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
	public float TimeScale = 1f;
	void Start()
	{
		
	}
	void Update()
	{
		Time.timeScale = TimeScale;
	}
}
