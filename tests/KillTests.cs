/*
 * Checks deaths on trails: after key F and a run, the player's ship is hidden, the dead screen and
 * kill feed shown, the remote ship scored and a pickup dropped at the death spot. It also checks
 * the respawn delay and place, the key F reward, and that the own trail and a second hit give no
 * kill.
 */
using UnityEngine;
using Xunit;

public class KillTests
{
    Host host = new Host("Ann");

    [Fact]
    public void ShipDiesOnAnotherShipsTrail() {
        host.Command("key F");
        host.Command("run 80");
        Assert.False(host.player.gameObject.activeSelf);
        Assert.True(host.holder.deadScreen.activeSelf);
        Assert.Equal("<b>Ann</b> was killed by <b>Remote</b>", host.killfeed.feedTxt.text);
        Assert.Equal(10, host.remote.Scores);
        // The first pickup must lie within one unit of where the ship died and be active, while
        // the second stays inactive.
        Assert.True(Vector3.Distance(host.pickups[0].transform.position, host.player.transform.position) < 1);
        Assert.True(host.pickups[0].gameObject.activeSelf);
        Assert.False(host.pickups[1].gameObject.activeSelf);
    }

    [Fact]
    public void DeadShipRespawnsInTheArenaAfterTheDelay() {
        int frames = 0;
        while (!host.player.dead) host.Command("run 1");
        while (host.player.dead && frames++ < 200) host.Command("run 1");
        // The count equals the runs spent dead: when the ship comes back, dead is false and the &&
        // stops before frames++, so 150 runs give 150; with no respawn it ends at 201.
        Assert.Equal(150, frames);
        Assert.True(host.player.gameObject.activeSelf);
        Assert.False(host.holder.deadScreen.activeSelf);
        // The respawn point must lie within 20 units of the origin.
        Assert.True(host.player.transform.position.magnitude <= 20);
        Assert.Empty(host.player.trailMgr.positions);
    }

    [Fact]
    public void KeyFGivesAKillsReward() {
        host.Command("key F");
        host.Command("run 2");
        Assert.Equal(10, host.player.Scores);
        Assert.Equal(1.05f, host.player.scaleMultiplier);
        Assert.Equal(1.5f, host.player.trailMgr.trail.time);
        Assert.True(host.holder.boostBtn.gameObject.activeSelf);
    }

    [Fact]
    public void OwnTrailNeverKillsAndTheDeadAreNotKilledAgain() {
        host.Command("run 70");
        Assert.False(host.player.dead);
        host.Command("run 10");
        // The expected 10 is one kill's reward, so this direct call on the remote with the
        // player's collider must not add a second.
        host.remote.TrailCollided(host.player.GetComponent<Collider2D>());
        Assert.Equal(10, host.remote.Scores);
    }
}
