/*
 * Runs the game's scripts under xUnit on the engine classes in stubs, which keep the scene, input
 * and clock in statics. For that reason test parallelism is off, and before each test the
 * constructor returns to the splash with the mouse up, no horizontal input and the aim at (0, 0).
 * A test either builds one object in an emptied scene through Made or loads the level with
 * SceneManager.LoadScene(1). It then advances time with the example's commands through Run, which
 * fails on any command the example rejects.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules on their own or on an empty scene, the level through the example's scenes and commands.
public class GameTests
{
    public GameTests()
    {
        Program.Start();
        // Releasing first clears a hold left by an earlier test; the release flag this may raise
        // is cleared by the frame that "stop" runs.
        Input.SetMouseButton(false);
        Run("stop", "aim 0 0");
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.True(Program.Command(command), command);
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    static float Alpha(string key) => GameObject.Find(key).GetComponent<SpriteRenderer>().color.a;

    static T Made<T>(params Type[] components)
    {
        SceneManager.LoadScene(() => { });
        return new GameObject("made", components).GetComponent<T>();
    }

    [Fact]
    public void PowerKeepsChargeBelowFiveFlagsOverchargeAndResets()
    {
        var power = new Power { ChargedPower = 4.5f };
        Assert.False(power.HasOverCharged);
        power.ChargedPower = 5;
        Assert.Equal((true, 4.5f), (power.HasOverCharged, power.ChargedPower));
        power.ResetCharge();
        Assert.Equal((0f, false, true), (power.ChargedPower, power.HasOverCharged, power.IsCharging));
    }

    [Fact]
    public void FrameCountIsWholeOrRoundedUp()
    {
        Assert.Equal((15, 2), (PC2D.Globals.GetFrameCount(0.3f), PC2D.Globals.GetFrameCount(0.03f)));
    }

    [Fact]
    public void WaveManagerPlacesTheFirstOfTwentyFreeWavesAndNoneWhenAllAreOut()
    {
        SceneManager.LoadScene(() => { });
        var waveManager = new WaveManager();
        // The 21st call finds no free wave among the pool's 20, so it places none. The 90°
        // rotation turns each wave's right to (0, 1).
        for (var i = 0; i < 21; i++) waveManager.CreateWave(new Vector2(i, 2), Quaternion.Euler(0, 0, 90));
        var (pool, first) = (GameObject.Find("pool").transform, GameObject.Find("0").transform);
        Assert.Equal((20, 19f), (pool.childCount, pool.GetChild(19).position.x));
        Assert.Equal((0f, 2f, 0.1f, 1f), (first.position.x, first.position.y, first.localScale.x, first.right.y));
    }

    [Fact]
    public void MotorMovesByVelocityAndStopsWherePlaced()
    {
        var motor = Made<MovingPlatformMotor2D>(typeof(MovingPlatformMotor2D));
        motor.velocity = new Vector2(1, 0);
        Run("wait 1");
        motor.position = new Vector2(5, 5);
        Run("wait 1");
        // Rounding absorbs the float error from fifty 0.02 s steps at velocity 1.
        Assert.Equal((1f, 5f, 5f), (MathF.Round(motor.previousPosition.x, 3), motor.position.x, motor.position.y));
    }

    [Fact]
    public void WallSlidesOpenByItsOffsetStopsAndSlidesBack()
    {
        var wall = Made<WallController>(typeof(MovingPlatformMotor2D), typeof(WallController));
        wall.openOffset = new Vector2(0, 3);
        // This one frame lets WallController.Start record the closed position first, since an Open
        // before Start would be reset to closed.
        Run("wait 0.02");
        wall.Open();
        Run("wait 1");
        // At speed 2, one second covers about 2 of the 3 units, and the range allows for frame
        // timing. Two more seconds end in the snap to exactly 3.
        Assert.InRange(wall.transform.position.y, 1.5f, 2.5f);
        Run("wait 2");
        Assert.Equal(3f, wall.transform.position.y);
        wall.Close();
        Run("wait 3");
        Assert.Equal(0f, wall.transform.position.y);
    }

    [Fact]
    public void SplashOpensTheLevelAfterFiveSeconds()
    {
        // 4.9 s is short of the splash's five seconds, and 0.2 s more passes them.
        Run("wait 4.9");
        Assert.Equal(0, SceneManager.activeScene);
        Run("wait 0.2");
        Assert.Equal(1, SceneManager.activeScene);
    }

    [Fact]
    public void PlayerWalksAndTurnsAtTheThresholdAndTheCameraLeadsOnItsSide()
    {
        SceneManager.LoadScene(1);
        // -0.49 is under the input threshold, so the player neither moves nor turns; -0.5 held for
        // one second moves it 0.5 × 3 = 1.5 left.
        Input.SetAxis(PC2D.Input.HORIZONTAL, -0.49f);
        Run("wait 1");
        Assert.Equal((0f, true), (At("Player").x, Character.Instance.IsFacingRight));
        Input.SetAxis(PC2D.Input.HORIZONTAL, -0.5f);
        Run("wait 1", "stop", "wait 2");
        Assert.Equal((-1.5f, false, -4f), (MathF.Round(At("Player").x, 3), Character.Instance.IsFacingRight, MathF.Round(At("Main Camera").x, 2)));
    }

    [Fact]
    public void GunTurnsTowardTheMouseOnlyOnTheFacingSide()
    {
        SceneManager.LoadScene(1);
        // (600, 500) is right of and above the centre of the 800 by 600 screen, while (100, 300)
        // is left of it, behind a player who faces right.
        Run("wait 2", "aim 600 500");
        var gun = GameObject.Find("Gun").transform;
        Assert.True(gun.right.x > 0.5f && gun.right.y > 0.5f);
        Run("aim 100 300");
        Assert.True(gun.right.y > 0.5f);
    }

    [Fact]
    public void HoldingChargesTheFillAndReleaseFiresChargeTimesTwoWavesThenResets()
    {
        SceneManager.LoadScene(1);
        Run("aim 700 300", "press", "wait 2.1");
        var (power, fill) = (Character.Instance.Power, GameObject.Find("PowerFill").GetComponent<Image>());
        // After about 2.1 s of holding, the charge lies in [2, 2.5), so twice the charge truncates
        // to 4, and the fill shows charge / 5.
        Assert.Equal((4, power.ChargedPower / 5), ((int)(power.ChargedPower * 2), fill.fillAmount));
        Run("release", "wait 0.3");
        // 0.3 s after release one wave is out and the charge still reads above 2; by 1 s all 4
        // waves (twice the charge) are out and the charge is 0.
        Assert.Equal((1, 0f, true), (Program.Waves(), fill.fillAmount, power.ChargedPower > 2));
        Run("wait 0.7");
        Assert.Equal((4, 0f), (Program.Waves(), power.ChargedPower));
        Run("press", "wait 0.3", "release");
        // A release after only 0.3 s of holding leaves the charge at 0.
        Assert.Equal(0f, power.ChargedPower);
    }

    [Fact]
    public void OverchargeFiresByItself()
    {
        SceneManager.LoadScene(1);
        // Holding for 5.5 s passes the overcharge point without any release.
        Run("press", "wait 5.5");
        Assert.True(Program.Waves() > 0);
    }

    [Theory]
    [InlineData("right", 700, "DoorKey", "Wall")]
    [InlineData("left", 100, "PlatformKey", "Platform")]
    public void WavesPushTheBoxOntoTheKeyToOpenItsWallAndOffItToCloseIt(string side, int aimX, string key, string wall)
    {
        SceneManager.LoadScene(1);
        // "right" or "left" walks one frame toward that side's box. A 2 s charge then fires waves
        // that push the box onto the key, which raises the wall by 3 and sets the key's alpha to
        // 0.
        Run(side, "stop", $"aim {aimX} 300", "press", "wait 2", "release", "wait 3");
        Assert.Equal((3f, 0f), (At(wall).y, Alpha(key)));
        // Walking 0.7 s closer and firing a 1 s charge pushes the box off the key, so the wall
        // returns to 0 and the key's alpha returns to 1.
        Run(side, "wait 0.7", "stop", "press", "wait 1", "release", "wait 3");
        Assert.Equal((0f, 1f), (At(wall).y, Alpha(key)));
    }
}
