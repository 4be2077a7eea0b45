/*
 * Turns pointer events into a joystick vector: the pointer's offset from this object's position
 * divided by radius and clamped to length 1, set back to zero on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 50;
    public Vector2 input;
    public bool touchDown;

    public void OnPointerDown(PointerEventData eventData) {
        touchDown = true;
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
        // With radius 50, an offset of (25, 0) gives (0.5, 0), and (100, 0) is clamped to (1, 0).
        input = Vector2.ClampMagnitude((eventData.position - (Vector2)transform.position) / radius, 1);
    }

    public void OnPointerUp(PointerEventData eventData) {
        touchDown = false;
        input = Vector2.zero;
    }
}
