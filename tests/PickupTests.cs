/*
 * Checks pickups against the static DBmanager.Metal: the own ship collecting a star and a moon
 * gains metal and trail time, a pickup laid out again is reused, and the remote ship's pickup
 * lengthens its trail but adds no metal.
 */
using UnityEngine;
using Xunit;

public class PickupTests
{
    Host host = new Host("Ann");

    [Fact]
    public void ShipCollectsAStarAndAMoon() {
        host.Command("run 60");
        Assert.Equal(40, DBmanager.Metal);
        Assert.Equal(1.75f, host.player.trailMgr.trail.time);
        Assert.False(host.pickups[0].gameObject.activeSelf);
        Assert.False(host.pickups[1].gameObject.activeSelf);
    }

    [Fact]
    public void PickupIsKeptForReuseOnceAndCanBeCollectedAgain() {
        host.Command("run 30");
        PickupItem star = host.pickups[0];
        // The second call must leave the star where the first placed it.
        MinigameManager.instance.SpawnLeftoverPickups(new Vector3(10, -10), 10);
        Vector3 placed = star.transform.position;
        MinigameManager.instance.SpawnLeftoverPickups(new Vector3(-10, -10), 10);
        Assert.Equal(placed, star.transform.position);
        // The star is moved onto the ship's path so the next frames collect it again.
        star.Reposition(new Vector3(0, 4));
        host.Command("run 15");
        Assert.Equal(20, DBmanager.Metal);
    }

    [Fact]
    public void RemoteShipsPickupGivesNoMetal() {
        host.Command("joy -50 0");
        host.Command("run 60");
        Assert.False(host.pickups[2].gameObject.activeSelf);
        Assert.Equal(1.25f, host.remote.trailMgr.trail.time);
        // Only the own ship's pickups add metal, so the count stays 0.
        Assert.Equal(0, DBmanager.Metal);
    }
}
