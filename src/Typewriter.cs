using UnityEngine;
using System;

[Serializable]
public class Typewriter : MonoBehaviour{
    public int textLength;
    public float charsPerSecond;
    string fullText;
    string currText;
    float totalChars;
    float currChar;
    float lineChars;
    int currLines;
    public float charsPerLine;
    public int maxVisibleLines;
    float timeElapsed;
    bool isAnimating;
    TextMesh textMesh;
    string tmpText;
    public void Start() => textMesh = (TextMesh)gameObject.GetComponent(typeof (TextMesh));
    public void FixedUpdate() {
        if (isAnimating) {
            AnimateText();
            textMesh.text = currText;
        }
    }
    public void PrintText(string text) {
        fullText = text;
        currText = string.Empty;
        totalChars = fullText.Length;
        lineChars = 0;
        currChar = 0;
        currLines = 0;
        isAnimating = true;
    }
    /// <summary>
    /// Adds at most one character per call; leftover time carries over, so 20 chars per second
    /// gives one every 0.05 seconds.
    /// </summary>
    public void AnimateText() {
        timeElapsed = timeElapsed + Time.deltaTime;
        // With charsPerSecond 0 the interval is infinite and no character is added.
        if (!(timeElapsed < 1 / charsPerSecond)) {
            timeElapsed = timeElapsed - 1 / charsPerSecond;
            AddChar();
            // Stops after index totalChars minus 1, the last character, is added, or at once on an empty text.
            if (currChar >= totalChars - 1) EndAnimation(); else currChar = currChar + 1;
        }
    }
    public void EndAnimation() => isAnimating = false;
    /// <summary>
    /// Appends the character at currChar. Once a line holds charsPerLine characters it breaks at its
    /// next space, and only the last maxVisibleLines lines stay.
    /// </summary>
    void AddChar() {
        if (currChar >= totalChars) return;
        char c = fullText[(int)currChar];
        lineChars = lineChars + 1;
        if (c == ' ' && lineChars > charsPerLine) {
            currText = currText + "\n";
            lineChars = 0;
            currLines = currLines + 1;
            if (currLines >= maxVisibleLines) {
                currText = currText.Substring(currText.IndexOf('\n') + 1);
                currLines = currLines - 1;
            }
        } else currText = currText + c;
    }
}
