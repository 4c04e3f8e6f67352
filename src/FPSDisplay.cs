/*
 * Shows a smoothed frame rate and a running average that restarts every four seconds as white
 * labels near the top-left of the screen, with Update computing both values and OnGUI drawing
 * them.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    private float deltaTime;
    int frameCount;
    private float currentFPS;
    private float currentAvgFPS;
    public bool showFps = true;
    public bool showAvgFps = true;

    void Start()
    {
        // The method is invoked by its name string, so renaming ResetAvgFPS stops the reset
        // without a compile error.
        InvokeRepeating("ResetAvgFPS", 4f, 4f);
    }

    void Update()
    {
        // Each frame keeps 10% of the newest frame time: with 0.020 stored and a 0.030 frame, it
        // becomes 0.021, so single spikes barely move the readout.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        currentFPS = 1.0f / deltaTime;
        frameCount++;
        // Running mean over frames since the last reset: with frameCount 2, avg 50 and current 60
        // it becomes 55. ResetAvgFPS zeroes both every 4 seconds.
        currentAvgFPS = currentAvgFPS + ((currentFPS - currentAvgFPS) / frameCount);
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();
        // Rows sit at 6% and 9% of screen height and are 3% tall: at 1080 pixels, y is 64 and 97
        // and height is 32, matching the font size.
        Rect fpsRect = new Rect(0, h *6 / 100, w, h * 3 / 100);
        Rect avgFpsRect = new Rect(0, h * 9 / 100, w, h * 3 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 3 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        string fpsText = string.Format("{0:0} fps", currentFPS);
        string avgFpsText = string.Format("{0:0} avg fps", currentAvgFPS);
        if (showFps)
        {
            GUI.Label(fpsRect, fpsText, style);
        }
        if (showAvgFps)
        {
            GUI.Label(avgFpsRect, avgFpsText, style);
        }
    }

    public void ResetAvgFPS()
    {
        frameCount = 0;
        currentAvgFPS = 0;

    }
}
