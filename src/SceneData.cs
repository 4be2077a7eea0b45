using UnityEngine;
using UnityEngine.Events;
using TMPro;

/// <summary>
/// Static access point to scene objects, filled in by scene components such as SceneDataHolder.
/// </summary>
public static class SceneData
{
    public static GameObject localPlayer;
    public static SceneDataHolder holder;
    public static MinigameManager GameManager;
    public static UnityEvent OnBoostDown = new UnityEvent();
    public static UnityEvent OnBoostUp = new UnityEvent();

    // Shows the time since the ship's start as m:ss; the seconds come in negative.
    public static void SetTimerTxt(double seconds) {
        holder.timerTxt.text = System.TimeSpan.FromSeconds(-seconds).ToString(@"m\:ss");
    }
}
