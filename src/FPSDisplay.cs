using UnityEngine;


/**
 * FPS дисплей. Рефреш FPS происходит с период 10% дельта тайма, так что значения меняется не так часто.
 * **/
public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Moving average with weight 0.1 per frame. At steady 20 ms frames it settles at 20 ms.
        // Unscaled time keeps it independent of timeScale.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        

        GUIStyle style = new GUIStyle();

        // Label height and font size are 2% of screen height, so 1080 px gives 21 px after integer
        // division.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
