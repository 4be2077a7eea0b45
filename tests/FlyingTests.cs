/*
 * Checks flight by sending text commands to a Host built for the player Ann and reading the
 * objects it exposes: joystick steering, the camera following the ship, boost, name labels, the
 * timer, the position log and the debug HUD. Some expected numbers follow from values other tests
 * assert, such as the base speed of 0.1.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the game's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FlyingTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test starts with its own
    /// Host; the last test swaps it for another mid-test.
    /// </summary>
    Host host = new Host("Ann");

    [Fact]
    public void ShipTurnsToTheJoystick() {
        host.Command("joy 60 80");
        // The expected 0.6 and 0.8 are the arguments divided by 100; Assert.Equal goes through the
        // Vector2 stub's approximate Equals, so float rounding does not fail it.
        Assert.Equal(new Vector2(0.6f, 0.8f), host.joystick.input);
        host.Command("joy 50 0");
        host.Command("run 40");
        // Rotating up by the ship's rotation gives its heading; an x above 0.99 means it points
        // almost straight along +x, the direction of joy 50 0.
        Assert.True((host.player.transform.rotation * Vector3.up).x > 0.99f);
        host.Command("release");
        Assert.Equal(Vector2.zero, host.joystick.input);
    }

    [Fact]
    public void CameraFollowsTheShip() {
        host.Command("joy 50 0");
        host.Command("run 30");
        Vector3 ship = host.player.transform.position;
        // Vector3 has no Equals of its own, so this compares fields exactly: the camera must sit
        // on the ship's x and y at a z of -10.
        Assert.Equal(new Vector3(ship.x, ship.y, -10), UnityEngine.Object.FindObjectOfType<CameraFollower>().transform.position);
    }

    [Fact]
    public void BoostDoublesTheSpeedUntilTheScaleIsBackToOne() {
        host.Command("key F");
        host.Command("run 1");
        // key F first lifts the scale multiplier to 1.05, as KillTests checks; the boost then
        // doubles the base 0.1 to 0.2, and the last test shows that at scale one it does not.
        host.Command("boost");
        host.Command("run 1");
        Assert.Equal(0.2f, host.player.speed);
        host.Command("run 3");
        Assert.Equal(1, host.player.scaleMultiplier);
        Assert.Equal(0.1f, host.player.speed);
        Assert.False(host.holder.boostBtn.gameObject.activeSelf);
    }

    [Fact]
    public void NameIsHiddenOnTheOwnShipAndShownOnTheRemoteOne() {
        host.Command("run 1");
        Assert.Equal("Ann", host.player.pnameTxt.text);
        Assert.False(host.player.pnameTxt.gameObject.activeSelf);
        Assert.Equal("Remote", host.remote.pnameTxt.text);
    }

    [Fact]
    public void TimerShowsTheTimeSinceTheStart() {
        host.Command("run 66");
        Assert.Equal("0:01", host.holder.timerTxt.text);
    }

    [Fact]
    public void PositionIsLoggedEachFrame() {
        host.Command("run 2");
        // The log is named after the player; the expected y of 0.10 is one step at the base speed
        // of 0.1.
        Assert.Contains("pos: (0.00, 0.10, 0.00)", File.ReadAllText(Application.dataPath + "/Ann.log"));
    }

    [Fact]
    public void DebugHudShowsPositionTimeAndRoundTrip() {
        TextWriter console = Console.Out;
        // The HUD output is caught in a StringWriter, and the saved writer is put back before
        // asserting.
        StringWriter screen = new StringWriter();
        Console.SetOut(screen);
        host.Command("run 10");
        host.Command("hud");
        Console.SetOut(console);
        // The expected 0.90 is nine steps of 0.1, and the trailing empty string makes the expected
        // text end with a line break after the last line.
        Assert.Equal(string.Join(Environment.NewLine, "(0.00, 0.90, 0.00)", "200", "0 ms", ""), screen.ToString());
    }

    [Fact]
    public void BoostAtScaleOneKeepsTheSpeedAndAnEmptyNameWritesNoLog() {
        host.holder.OnBoostDown();
        host.Command("run 2");
        Assert.Equal(0.1f, host.player.speed);
        // A leftover file from an earlier run is removed first, so the check below sees only what
        // the nameless Host writes.
        File.Delete(Application.dataPath + "/.log");
        host = new Host("");
        host.Command("run 2");
        Assert.False(File.Exists(Application.dataPath + "/.log"));
    }
}
