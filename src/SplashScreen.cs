/*
 * Loads the scene at build index 1 after one second of scaled time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SplashScreen : MonoBehaviour
{
	private float timer;
	void Start ()

	{
		timer = 0f;
	}
	void Update()
	{
		timer += Time.deltaTime;
		if (timer > 1f) {
			SceneManager.LoadScene (1);
		}
	}
}
