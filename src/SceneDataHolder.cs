/*
 * Registers itself as the scene-wide holder on Awake and forwards the boost button's press and
 * release to the static SceneData events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Mirror;

public class SceneDataHolder : MonoBehaviour
{
    public Transform trailCollidersParent; 

    public GameObject deadScreen;

    public EventTrigger boostBtn;
    public TMP_Text timerTxt;

    private void Awake() {
        SceneData.holder = this;
    }

    public void OnBoostUp() {
        SceneData.OnBoostUp.Invoke();
    }

    public void OnBoostDown() {
        SceneData.OnBoostDown.Invoke();
    }
}
