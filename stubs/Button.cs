// Stand-in for Unity's Button: a click fires onClick only while it is active and interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Button : MonoBehaviour
{
    public UnityEvent onClick = new UnityEvent();
    public bool interactable = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isActiveAndEnabled && interactable) onClick.Invoke();
    }
}
