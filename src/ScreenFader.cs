/*
 * Each OnGUI call draws fadeOutTexture over the screen at an alpha that moves toward 0 or 1 by
 * fadeDir times fadeSpeed times the frame time. Start registers the component as
 * SceneManager.fader.
 */
using UnityEngine;
using System;

[Serializable]
public class ScreenFader : MonoBehaviour{
    public bool FadeInAtStart = true;
    public Camera cameraFader;
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.3f;
    public int drawDepth = -1000;
    float alpha = 1.0f;
    int fadeDir = -1;
    public void Start() {
        SceneManager.fader = this;
        if (FadeInAtStart) {
            alpha = 1;
            FadeIn();
        } else {
            alpha = 0;
        }
    }
    public void OnGUI() {
        // At fadeSpeed 0.3, a full fade between 1 and 0 takes about 3.3 seconds.
        alpha = alpha + fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
        if (alpha == 0) cameraFader.gameObject.SetActive(false);
        // The direction check keeps a fade-in that starts at alpha 1 from being reported as a
        // finished fade-out.
        if (alpha == 1 && fadeDir > 0) SceneManager.SceneFaded();
    }
    public void FadeIn() {
        fadeDir = -1;
        cameraFader.gameObject.SetActive(true);
    }
    public void FadeOut() {
        fadeDir = 1;
        cameraFader.gameObject.SetActive(true);
    }
}
