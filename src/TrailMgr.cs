/*
 * Copies the trail's points into a fresh array each LateUpdate; the array is empty until the first
 * copy.
 */
using UnityEngine;

public class TrailMgr : MonoBehaviour
{
    public TrailRenderer trail;
    public Vector3[] positions = new Vector3[0];

    void LateUpdate() {
        positions = new Vector3[trail.positionCount];
        trail.GetPositions(positions);
    }
}
