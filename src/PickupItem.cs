/*
 * A server-side circular trigger that hands a Star or Moon pickup to a ship that overlaps it and
 * then hides itself. Reposition and Deactivate run from either side: on the server they apply the
 * change and broadcast it to clients, while on a client they send a command so the server applies
 * and broadcasts it. Deactivation also reports the item to the scene's game manager.
 */
using UnityEngine;
using Mirror;

public class PickupItem : NetworkBehaviour
{
    public float radius = 1;
    public Color gizmoColor = Color.green;
    public enum PickupType
    {
        Star,
        Moon
    }

    public PickupType type = PickupType.Star;

    public bool active = true;

    // Update is called once per frame
    void Update()
    {
        // Only the server detects overlaps, so each pickup is granted by one authority.
        if (!isServer) return;

        if (!active) {
            return;
        }

        // OverlapCircle returns a single collider, so the pickup is collected this frame only if
        // that collider carries a SpaceshipController.
        Collider2D hit = Physics2D.OverlapCircle(transform.position, radius);

        if (hit == null || hit.GetComponent<SpaceshipController>() == null) {
            return;
        }

        hit.GetComponent<SpaceshipController>().CollectPickup(this.type);
        this.active = false;
        Deactivate();
    }




    /* POSITION */
    public void Reposition(Vector3 newPosition) {
        if (isServer) {
            reposition(newPosition);
            RpcReposition(newPosition);
        } else {
            CmdReposition(newPosition);
        }
    }

    [Command]
    private void CmdReposition(Vector3 newPosition) {
        reposition(newPosition);
        RpcReposition(newPosition);
    }

    [ClientRpc]
    private void RpcReposition(Vector3 newPosition) {
        reposition(newPosition);
    }

    /// <summary>
    /// Re-enabling the object and setting active lets the server's Update detect overlaps again.
    /// </summary>
    private void reposition(Vector3 newPosition) {
        this.active = true;
        transform.position = newPosition;
        gameObject.SetActive(true);
    }


    public void Deactivate() {
        if (isServer) {
            deactivate();
            RpcDeactivate();
        }
        else {
            CmdDeactivate();
        }
    }

    private void deactivate() {
        active = false;
        gameObject.SetActive(false);
        // Runs on the server and on each client that receives the RPC.
        SceneData.GameManager.DeactivatePickupItem(this);
    }

    [Command]
    private void CmdDeactivate()
    {
        deactivate();
        RpcDeactivate();
    }

    [ClientRpc]
    private void RpcDeactivate() {
        deactivate();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = this.gizmoColor;
        Gizmos.DrawWireSphere(transform.position, this.radius);
    }
}
