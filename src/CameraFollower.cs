/*
 * Moves the camera to its target's x and y each LateUpdate and keeps its own z; with no target it
 * stays where it is.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    Transform target;

    public void SetTarget(Transform newTarget) {
        target = newTarget;
    }

    void LateUpdate() {
        if (target == null) return;
        transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
    }
}
