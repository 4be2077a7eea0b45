using UnityEngine;
using UnityEngine.Events;
using TMPro;

public static class SceneData
{
    public static GameObject localPlayer;
    public static SceneDataHolder holder;
    public static MinigameManager GameManager;
    public static UnityEvent OnBoostDown = new UnityEvent();
    public static UnityEvent OnBoostUp = new UnityEvent();

    public static void SetTimerTxt(double seconds) {
    }
}
