/*
 * Keeps round bookkeeping against Mirror's NetworkTime: metal gains, a pool of pickups, and ships
 * waiting to respawn. SetRespawn gives a ship a due time respawnDelay seconds ahead, and Update
 * then calls Respawn with a random point inside arenaRadius of the origin. Each pickup enters the
 * pool once and leaves it oldest first.
 */
using System.Collections.Generic;
using UnityEngine;

public class MinigameManager : MonoBehaviour
{
    public static MinigameManager instance;

    public float arenaRadius = 20;
    public float respawnDelay = 3;

    List<PickupItem> pickupPool = new List<PickupItem>();
    List<(SpaceshipController player, double time)> respawns = new List<(SpaceshipController, double)>();

    private void Awake() {
        instance = this;
        SceneData.GameManager = this;
    }

    void Update() {
        // FindAll returns a separate list, so entries can be removed inside the loop; with a 3 s
        // delay and 0.02 s frames, a ship is due 150 frames later.
        foreach (var respawn in respawns.FindAll(respawn => respawn.time <= Mirror.NetworkTime.time)) {
            respawns.Remove(respawn);
            respawn.player.Respawn(Random.insideUnitCircle * arenaRadius);
        }
    }

    public void GainMetals(int amount) {
        DBmanager.Metal += amount;
    }

    public void DeactivatePickupItem(PickupItem item) {
        if (!pickupPool.Contains(item)) pickupPool.Add(item);
    }

    // Places one kept pickup around the position for every 10 scores.
    public void SpawnLeftoverPickups(Vector3 position, int scores) {
        // A ship with 25 scores places two pickups, or fewer if the pool runs out first.
        for (int i = 0; i < scores / 10 && pickupPool.Count > 0; i++) {
            PickupItem item = pickupPool[0];
            pickupPool.RemoveAt(0);
            item.Reposition(position + (Vector3)Random.insideUnitCircle);
        }
    }

    public void SetRespawn(GameObject player) {
        respawns.Add((player.GetComponent<SpaceshipController>(), Mirror.NetworkTime.time + respawnDelay));
    }
}
