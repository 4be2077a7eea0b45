/*
 * Logs the ship's network time, position and rotation every physics step, once the ship's player
 * name is known, to a file named after the player.
 */
using UnityEngine;
using Mirror;

public class PositionUnitTest : NetworkBehaviour
{
    Logger logger;

    SpaceshipController _controller;

    // Start is called before the first frame update
    void Start()
    {
        this._controller = GetComponent<SpaceshipController>();
    }

    void FixedUpdate()
    {
        if (this.logger is null) {
            // An empty name means the player isn't named yet; the tick that creates the logger
            // writes no entry.
            if (this._controller.pname.Length > 0) {
                this.logger = new Logger(this._controller.pname);
            }
            return;
        }
        
        this.logger.Log("time: "+ NetworkTime.time +", pos: "+ transform.position + ", rot: "+ transform.rotation);
    }
}
