/*
 * Runs only on the server, and only while enableValidation is set. It reads the points that
 * TrailMgr copied in the previous LateUpdate, and a ship touching several points is reported once
 * for each point.
 */
using UnityEngine;
using Mirror;

public class NetworkTrail : NetworkBehaviour
{
    public bool enableValidation = true;

    SpaceshipController _controller;

    void Start() {
        this._controller = GetComponent<SpaceshipController>();
    }

    // Hands another ship that touches this ship's trail to its controller.
    void FixedUpdate() {
        if (!isServer || !enableValidation) return;

        foreach (Vector3 point in _controller.trailMgr.positions) {
            Collider2D hit = Physics2D.OverlapCircle(point, _controller.trailMgr.trail.startWidth / 2);
            if (hit != null && hit.gameObject != gameObject) {
                _controller.TrailCollided(hit);
            }
        }
    }
}
