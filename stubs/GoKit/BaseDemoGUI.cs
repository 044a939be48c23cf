// Replacement for the GoKit demos' BaseDemoGUI (written from this project's callers): Play, Pause and Restart buttons for the demo's _tween.
using UnityEngine;

public class BaseDemoGUI : MonoBehaviour
{
    protected AbstractGoTween _tween;

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 100, 30), "Play")) _tween.play();
        if (GUI.Button(new Rect(10, 50, 100, 30), "Pause")) _tween.pause();
        if (GUI.Button(new Rect(10, 90, 100, 30), "Restart")) _tween.restart();
    }
}
