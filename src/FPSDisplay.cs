using UnityEngine;

public class FPSdisplay: MonoBehaviour
{
    private float timer;
    private float fps;
    private int ticks;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts frames over about one second; e.g. 58 frames within 1.01 seconds shows 58.
        timer += Time.deltaTime;
        ++ticks;
        if (timer >= 1f)
        {
            // Resetting to zero drops the overshoot past one second, so readings are approximate.
            timer = 0f;
            fps = ticks;
            ticks = 0;
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 100, 20), fps.ToString());
    }
}
