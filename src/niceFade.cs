/*
 * Overlays darkTex across the whole screen at alpha darknessValue, which starts at 1. Update
 * lowers it toward clear until FadeToBlack is called and then raises it toward opaque, changing it
 * by 1/timeToExit per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class niceFade : MonoBehaviour {

    public float timeToExit;
    public Texture darkTex;
    public bool fadeToBlack;
    public float darknessValue = 1;

    void OnGUI()
    {
        if (darknessValue > 0)
        {
            Color alphColor = new Color(1, 1, 1, darknessValue);
            GUI.color = alphColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkTex);
        }
    }

    public void FadeToBlack()
    {
        fadeToBlack = true;
    }

    void Update()
    {
        if (darknessValue < 1 && fadeToBlack == true)
        {
            // timeToExit 2 gives 0.5 per second; the last step can push the value slightly past 1.
            darknessValue += (1 / timeToExit) * Time.deltaTime;
        }
        else if (darknessValue > 0 && fadeToBlack == false)
        {
            darknessValue -= (1 / timeToExit) * Time.deltaTime;
        }
    }
}
