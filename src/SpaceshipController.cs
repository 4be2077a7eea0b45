/*
 * Drives one networked ship in a Mirror game, with server-authoritative movement and client-side
 * prediction. The owning client steers and moves its own body. It sends its joystick input every
 * fixed step and a position snapshot on each new 100 ms boundary. The server moves the ship too,
 * records its own snapshots in 100 ms slots and compares them with the client's. When they
 * disagree, it sends a rubber-band correction that the client blends out over later steps through
 * Detour. Remote copies extrapolate from the server's per-step position RPC. Kills, pickups, death
 * and respawn are decided on the server and mirrored to clients through SyncVar hooks and RPCs.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Mirror;

public class SpaceshipController : NetworkBehaviour
{
    #region Variables
    
    [SyncVar(hook = nameof(OnPnameChanged))]
    public string pname;
    [SyncVar(hook = nameof(OnScoresChanged))]
    public int Scores;
    [SyncVar(hook = nameof(OnTrailTimeChanged))]
    public float trailTime;

    public float trailIncrementRate = .5f;
    [SyncVar(hook = nameof(OnScaleChanged))]
    public float scaleMultiplier = 1;
    [SyncVar]
    public bool dead;
    [SyncVar]
    public float speed;
    public float movingSpeed = 0.1f;
    public float turningSmoothFactor = 0.1f;
    public Text pnameTxt;
    public Transform body;
    public TrailMgr trailMgr;

    public Joystick joystick;
    public Vector2 joyInput;
    [SyncVar]
    public bool boosting;
    public bool showDebugHUD = false;
    public float distanceFromCenter;

    [SyncVar] double startedTime;
    int lastClientUpdateTime;

    
    [Header("Client Prediction")]
    public SortedDictionary<int, StatePayload> serverStateBuffer = new SortedDictionary<int, StatePayload>();
    /// <summary>
    /// Offset subtracted from every corrected or extrapolated target position.
    /// </summary>
    public Vector3 DetourError = new Vector3(0, 0.2f, 0);
    /// <summary>
    /// Position correction still to apply on the local player; each local step moves part of it
    /// into body.position and keeps the remainder here.
    /// </summary>
    public Vector3 Detour = Vector3.zero;
    public Quaternion RotationDetour = Quaternion.identity;
    public float DetourCorrectionFactor = .5f;
    public float timeDelayErrorFix = 1;
    Vector3 targetPosition;
    Quaternion targetRotation;

    /// <summary>
    /// Send time of the newest rubber band applied, so that older ones arriving later are dropped.
    /// </summary>
    double lastRubberBandTime;
    #endregion

    #region Netmessages
    [Command]
    void CmdSetPname(string value) => pname = value;
    
    void OnPnameChanged(string oldName, string newName)
    {
        pnameTxt.text = newName;
    }
    void OnScoresChanged(int oldScores, int newScores)
    {
        Debug.Log($"Add scores {newScores - oldScores}, (total: {newScores})");
    }
    void OnTrailTimeChanged (float oldValue, float newValue) 
    {
        trailMgr.trail.time = newValue;
    }
    void OnBoostDown()
    {
        // A host is already the server and writes the SyncVar itself; a pure client must ask
        // through a command.
        if(isLocalPlayer)
        {
            if(isServer)
                boosting = true;
            else
                CmdSetBoosting(true);
        }
    }
    void OnBoostUp()
    {
        if(isLocalPlayer)
        {
            if(isServer)
                boosting = false;
            else
                CmdSetBoosting(false);
        }
    }
    void OnScaleChanged(float oldScale, float newScale)
    {
        if(isLocalPlayer)
        {
            // The boost button only shows while the ship is bigger than its base size, since
            // boosting drains size.
            SceneData.holder.boostBtn.gameObject.SetActive(newScale>1);
        }
    }
    #endregion

    #region Network Calls
    [Command]
    void CmdSetBoosting(bool value) => boosting = value;
    #endregion

    #region  Setup
    void Start()
    {
        // Base size 1 means a fresh ship cannot boost.
        scaleMultiplier = 1;
        if(isLocalPlayer)
        {
            if(joystick == null)
                joystick = FindObjectOfType<Joystick>();
            FindObjectOfType<CameraFollower>().SetTarget(this.transform);
            string username = PlayerPrefs.GetString("username");
            SceneData.localPlayer = this.gameObject;
            SceneData.OnBoostDown.AddListener(OnBoostDown);
            SceneData.OnBoostUp.AddListener(OnBoostUp);
            
            if(isServer)
                pname = username;
            else
                CmdSetPname(username);
            pnameTxt.text = username;
            // The owner's own name label is hidden; other players' copies keep it.
            pnameTxt.gameObject.SetActive(false);
        }

        if(isServer)
        {
            // Match timer origin; it is reset again on death.
            startedTime = NetworkTime.time;
        }
    }
    #endregion

    #region Fixed Update

    int timeInMillis =>  (int) (NetworkTime.time * 1000);
    /// <summary>
    /// Rounds down to a 100 ms slot, e.g. 12345 ms gives 12345/100f = 123.45, floored to 123, times
    /// 100 = 12300.
    /// </summary>
    int roundedTime =>  Mathf.FloorToInt(timeInMillis/100f)*100;

    void FixedUpdate()
    {
        
        // These visual steps run before the dead check, so scale and trail width keep easing
        // toward their targets while dead.
        distanceFromCenter = Vector3.Distance(transform.position, Vector3.zero);
        // Keeps the name label upright in world space while the ship turns.
        pnameTxt.rectTransform.rotation = Quaternion.Euler(Vector3.zero);
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(scaleMultiplier,scaleMultiplier,scaleMultiplier), 0.1f);
        trailMgr.trail.startWidth = Mathf.Lerp(trailMgr.trail.startWidth, scaleMultiplier, 0.1f);

        if(dead)
            return;
        
        // Local Player code; get and send joy input;
        if(isLocalPlayer)
        {
            joyInput = joystick.input;
            if(Input.GetKeyDown(KeyCode.F)) CmdCheatKills();
            // Passes the negative of the seconds elapsed since startedTime.
            SceneData.SetTimerTxt(startedTime - NetworkTime.time);
        }

        if(isLocalPlayer || isServer)
        {
            // Moves along the body's own up axis, both on the owner (prediction) and on the server
            // (authority).
            body.Translate(new Vector3(0,speed), body);

            if(joyInput!=Vector2.zero)
                Turn(joyInput);
            
        }

        if(isServer)
        {
            // Boost doubles speed and drains size by deltaTime each step, clamped at 1. For
            // example, a size of 1.1 allows about 0.1 s of boost.
            if(boosting && scaleMultiplier > 1)
            {
                speed = movingSpeed*2;
                scaleMultiplier = scaleMultiplier - Time.deltaTime;
                if(scaleMultiplier < 1) scaleMultiplier = 1;
            }
            else
                speed = movingSpeed;
        }
        
        if(isLocalPlayer) // Calculate lerp error position
        {
            CmdUpdateJoyInput(joyInput);

            float error = Mathf.Abs(Detour.magnitude);

            Vector3 NewPos = body.position + Detour;
            Quaternion NewRot = body.rotation * RotationDetour;

            // Large detours are blended with a factor proportional to their size, small ones with
            // the fixed factor. With Detour magnitude 0.4, t = 0.5*2*0.4 = 0.4, so 0.16 is applied
            // and 0.24 is left. Lerp clamps t, so magnitudes of 1 or more snap at once.
            body.position = Vector3.Lerp(body.position, NewPos, Mathf.Abs(Detour.magnitude) > 0.2f ? DetourCorrectionFactor*2*Detour.magnitude : DetourCorrectionFactor);
            Detour = NewPos - body.position;

            // Rotation is corrected ten times slower while the stick is held, so the player's own
            // steering dominates.
            body.rotation = Quaternion.Lerp(body.rotation, NewRot, DetourCorrectionFactor * (joystick.touchDown?0.1f:1f));
            RotationDetour = Quaternion.Inverse(transform.rotation) * NewRot;

            // Trail emission pauses while the remaining error exceeds 0.5, so the correction jump
            // does not draw a trail segment.
            trailMgr.trail.emitting = error <= 0.5f;
        }

        StatePayload current = new StatePayload(timeInMillis, transform.position, transform.rotation, joyInput);

        if(isLocalPlayer)
        {
            // Sends at most one snapshot per 100 ms slot, stamped with the slot time so it matches
            // a server buffer key.
            if(lastClientUpdateTime < roundedTime)
            {
                CmdValidateMovement(roundedTime, current.Position, current.Rotation, current.Input);
                lastClientUpdateTime = roundedTime;
            }
        }

        //gets called on the Server
        else if(isServer)
        {
            int lastStateTime = serverStateBuffer.Count>0?serverStateBuffer.Keys.Last():0;
            // Records a new slot only once at least 100 ms have passed since the newest key, then
            // trims the oldest entry beyond 1024.
            if(timeInMillis >= lastStateTime + 100) // Every 100 ms
            {
                serverStateBuffer.Add(roundedTime, current);
                if (serverStateBuffer.Count > 1024)
                {
                    int oldest = serverStateBuffer.Keys.First();
                    serverStateBuffer.Remove(oldest);
                }
            }

            // Sent every fixed step to all clients; the owner and the host ignore it inside the
            // RPC.
            RpcUpdatePosition(joyInput, transform.position, transform.rotation, timeInMillis);
            RpcUpdateTrail(trailMgr.positions);
        }
        else // remote client
        {
            // Remote copies ease 10% per step toward the extrapolated target set by
            // RpcUpdatePosition.
            transform.position = Vector3.Lerp(transform.position, targetPosition, 0.1f);
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 0.1f);
        }
    }
    #endregion

    #region Movement

    //Turn to input angle smoothly
    void Turn(Vector2 input)
    {
        // Turn speed scales with stick deflection, so a half-pushed stick turns at half the rate.
        body.rotation = Quaternion.Lerp(body.rotation, getTurnAngle(input), turningSmoothFactor * input.magnitude);
    }
    //Calculate rotation based on input vector
    Quaternion getTurnAngle(Vector2 input)
    {
        // Maps the stick direction to a z rotation that points the ship's up axis along the input.
        // Input (0,1) gives atan2(-1,0) = -90°, plus 90 = 0°, no rotation. Input (1,0) gives
        // 180+90 = 270°, facing right.
        return Quaternion.AngleAxis(Mathf.Atan2(-input.y, -input.x) * Mathf.Rad2Deg + 90, Vector3.forward);
    }
    #endregion

    #region Network Validation

    [Command]
    void CmdUpdateJoyInput(Vector2 input)
    {
        this.joyInput = input;
    }

    [Command]
    void CmdValidateMovement(int time, Vector3 position, Quaternion rotation, Vector2 input)
    {
        StatePayload clientState = new StatePayload(time, position, rotation, input);
        // Until the server has recorded a snapshot, nothing is validated.
        if(serverStateBuffer.Count < 1) 
        {    
            Debug.Log("still Initiating server buffer");
            return;
        }
        StatePayload lastState = serverStateBuffer.Values.Last();

        // The client's reported input also replaces the server's steering input.
        joyInput = clientState.Input;
        StatePayload tempServerState;
        if(serverStateBuffer.ContainsKey(time))
            tempServerState = serverStateBuffer[time];
        else // Choose another one, just to keep it alive
        {
            tempServerState = lastState;
            // When the exact slot is missing and the server is at or past the requested time,
            // searches back up to 49 slots (4.9 s), e.g. 12300, 12200, … The newest state is kept
            // if none is found or the server is behind.
            if(lastState.Time >= time)
            for(int i = 0; i < 50; i++)
            {
                if(serverStateBuffer.ContainsKey(time - i*100))
                {
                    tempServerState = serverStateBuffer[time - i*100];
                    Debug.Log($"Found closest state at {tempServerState.Time}, requested {time}");
                    break;
                }
            }
        }
        
        Vector3 posError = tempServerState.Position - clientState.Position;
        // A client is accepted when its position is within 0.2 of the server's and its snapshot is
        // less than 500 ms behind the newest server slot. Otherwise it is rubber-banded to the
        // newest server state.
        if(Mathf.Abs(posError.magnitude) < 0.2f && lastState.Time - time < 500)
        {

        }
        else
        {
            RpcRubberBand(joyInput, lastState.Position, lastState.Rotation, trailMgr.positions, timeInMillis);
        }
    }
    #endregion

    #region Network Updates
    [ClientRpc]
    void RpcUpdatePosition (Vector2 input, Vector3 position, Quaternion rotation, double sentTime)
    {
        if(isLocalPlayer || isServer)
            return;

        // Converts latency to a count of 20 ms steps (50 per second). A 60 ms delay with
        // timeDelayErrorFix 1 gives 0.06*50 = 3 steps of movement and turning.
        int shifts = (int)(((timeInMillis - sentTime)*timeDelayErrorFix/1000f) * 50); // How many times should update the position and rotation
        Quaternion estimatedRot = rotation;
        Vector3 forward = (rotation*Vector3.up).normalized;

        // Extrapolates with this copy's synced speed along the sent facing, ignoring the turn
        // during those steps.
        Vector3 estimatedPos = position + forward*speed*shifts;

        for(int i = 0; i < shifts; i++)
        {
            estimatedRot = Quaternion.Lerp(estimatedRot, getTurnAngle(input), turningSmoothFactor * input.magnitude);
        }
        targetPosition = estimatedPos - DetourError;
        targetRotation = estimatedRot;
    }
    [ClientRpc]
    void RpcRubberBand(Vector2 input, Vector3 position, Quaternion rotation, Vector3[] trailPositions, double sentTime)
    {
        // Runs on every client, but only the local player's FixedUpdate consumes Detour and
        // RotationDetour.
        if(sentTime < lastRubberBandTime) // part of a multiple rubber bands, older than a current one
        {
            Debug.Log("Old rubber band rpc, ignoree...");
            return;
        }
        int shifts = (int)(((timeInMillis - sentTime)*timeDelayErrorFix/1000f) * 50); // How many times should update the position and rotation
        Quaternion calculatedRot = rotation;
        Vector3 calculatedPos = position + (rotation*Vector3.up).normalized*speed*shifts;

        for(int i = 0; i < shifts; i++)
        {
            calculatedRot = Quaternion.Lerp(calculatedRot, getTurnAngle(input), turningSmoothFactor * input.magnitude);
        }
        
        // Stored as an offset rather than applied directly, so the correction is blended in over
        // several steps.
        Detour = calculatedPos - transform.position - DetourError;
        RotationDetour = Quaternion.Inverse(transform.rotation) * calculatedRot;

        lastRubberBandTime = sentTime;
    }
    
    [ClientRpc]
    void RpcUpdateTrail(Vector3[] positions)
    {
    }
    #endregion

    private void OnGUI() 
    {
        if(!isLocalPlayer)
            return;


        if(showDebugHUD)
        {
            // Debug readout for the owner only: position, network time in ms, and round-trip time
            // in ms.
            GUI.Label(new Rect(Screen.width - 120, 10, 100,20), transform.position.ToString());
            GUI.Label(new Rect(Screen.width - 120, 30, 100,20), timeInMillis.ToString());
            GUI.Label(new Rect(Screen.width - 100, Screen.height - 30, 50,20), (NetworkTime.rtt * 1000).ToString() + " ms");
        }
    }

    public float Angle(Vector2 vector2)
    {
        // Returns degrees as 360 minus the Atan2 angle times the sign of x; (0,1) gives 360 and
        // (1,0) gives 270.
        return 360.0F - Mathf.Atan2(vector2.x, vector2.y) * Mathf.Rad2Deg * Mathf.Sign(vector2.x);
    }



    void OnValidate()
    {
        // Editor defaults: the ship's own transform as body and a TrailMgr on the same object.
        if(body == null) body = transform;
        if(trailMgr == null) trailMgr = GetComponent<TrailMgr>();
    }



    public void TrailCollided (Collider2D hit)
    {
        // Only the server resolves kills. Already-dead ships are skipped so one death is credited
        // once.
        if(!isServer) return;

        SpaceshipController otherPlayer = hit.GetComponent<SpaceshipController>();
        if(otherPlayer != null && !otherPlayer.dead) // PLAYER
        {
            otherPlayer.Die(pname);

            Debug.Log(pname + " killed " + otherPlayer.pname);
            OnKill();
        }
    }

    void OnKill()
    {
        // Each kill gives 10 points, 0.05 extra size (boost fuel) and a longer trail.
        Scores += 10;
        scaleMultiplier += .05f;
        // Invokes the hook by hand with the new size in both arguments, so the boost-button check
        // also runs on this instance.
        OnScaleChanged(scaleMultiplier, scaleMultiplier);
        IncreaseTrail(trailIncrementRate);
    }

    void IncreaseTrail(float rate)
    {
        // Writes the SyncVar so clients update through OnTrailTimeChanged, and applies it locally
        // on the server.
        trailTime = trailMgr.trail.time + rate;
        trailMgr.trail.time = trailTime;
        Debug.Log("Increasing trail of" + pname);
    }

    [Command]
    void CmdCheatKills()
    {
        if(!isLocalPlayer) return;
        OnKill();
    }

    public void CollectPickup(PickupItem.PickupType type)
    {
        if(!isServer)
        {
            Debug.Log("Server function ran on client. That's illegal!");
            return;
        }

        // Star gives half the trail increment and Moon the full one; other types add no trail but
        // still reach the RPC.
        switch(type)
        {
            case PickupItem.PickupType.Star:
                IncreaseTrail(trailIncrementRate/2);
            break;

            case PickupItem.PickupType.Moon:
                IncreaseTrail(trailIncrementRate);
            break;
        }

        RpcCollectPickup(type);
    }

    [ClientRpc]
    void RpcCollectPickup(PickupItem.PickupType type)
    {
        // Only the owning client gains metals: 10 for a Star, 30 for any other type.
        if(isLocalPlayer)
            MinigameManager.instance.GainMetals(type == PickupItem.PickupType.Star?10:30);
    }

    #region Death Respawn
    public void Die(string killer)
    {
        // Leftover pickups are spawned from the score before it is zeroed below.
        MinigameManager.instance.SpawnLeftoverPickups(transform.position, Scores);
        Debug.Log("Sending death signal to " + pname + " by " + killer);
        OnScaleChanged(scaleMultiplier,1);
        scaleMultiplier = 1;
        dead = true;
        Scores = 0;
        startedTime = NetworkTime.time;
        // Trail length resets to 1 second.
        trailTime = 1f;

        
        trailMgr.trail.time = trailTime;
        RpcDie(killer);
        MinigameManager.instance.SetRespawn(this.gameObject);
    }

    [ClientRpc]
    public void RpcDie(string killer)
    {
        Debug.Log($"{killer} killed {pname} : isItMe? -> {isLocalPlayer}");
        KillfeedMgr.instance.AddNewEntry($"<b>{pname}</b> was killed by <b>{killer}</b>");
        
        // Hides the ship on every client until RpcRespawn reactivates it.
        gameObject.SetActive(false);
        if(isLocalPlayer)
        {
            SceneData.holder.deadScreen.SetActive(true);
        }
    }

    public void Respawn(Vector3 respawnPoint)
    {
        this.dead = false;
        // Emission stops before the clear and the move, so no trail is drawn from the death spot
        // to the respawn point.
        trailMgr.trail.emitting = false;
        trailMgr.trail.Clear();

        RpcRespawn(respawnPoint);

        transform.position = respawnPoint;

        trailMgr.trail.emitting = true;
        
        this.gameObject.SetActive(true);
    }

    [ClientRpc]
    public void RpcRespawn(Vector3 respawnPoint)
    {
        // Trail validation is off while positions are wiped and the ship is teleported, then
        // turned back on.
        GetComponent<NetworkTrail>().enableValidation = false;
        
        trailMgr.trail.Clear();
        trailMgr.positions = new Vector3[0];
        trailMgr.trail.emitting = false;

        transform.position = respawnPoint;
        trailMgr.trail.emitting = true;


        GetComponent<NetworkTrail>().enableValidation = true;
        gameObject.SetActive(true);

        if(isLocalPlayer)
        {
            SceneData.holder.deadScreen.SetActive(false);
        }
    }
    #endregion 
}
