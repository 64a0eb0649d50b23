/*
 * Draws a frame-time and frame-rate readout centred near the top of the screen, smoothing unscaled
 * frame time in Update and formatting it in OnGUI.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    private float fps;
    float counter = 0;

    void Update()
    {
        // Exponential average with weight 0.1: steady 16.7 ms frames converge to about 16.7 ms, or
        // 60 fps. It starts from zero, so the first frames report a very high fps.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        fps = 1.0f / deltaTime;

        counter = counter + Time.deltaTime;
        if(counter > 10)
        {
            counter = 0;
        }
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 20, w, h * 3 / 100);
        style.alignment = TextAnchor.MiddleCenter;
        style.fontSize = h * 5 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
