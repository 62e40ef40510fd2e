using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The parts that need no level; those that make objects start on an empty scene.
public class RuleTests
{
    static T Make<T>(params System.Type[] components) where T : Component
    {
        SceneManager.LoadScene(() => { });
        return new GameObject("made", components).GetComponent<T>();
    }

    static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Host.Frame();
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
        Assert.Equal(15, PC2D.Globals.GetFrameCount(0.3f));
        Assert.Equal(2, PC2D.Globals.GetFrameCount(0.03f));
    }

    [Fact]
    public void WaveManagerPlacesTheFirstOfTwentyFreeWavesAndNoneWhenAllAreOut()
    {
        SceneManager.LoadScene(() => { });
        var waveManager = new WaveManager();
        var pool = GameObject.Find("pool").transform;
        waveManager.CreateWave(new Vector2(1, 2), Quaternion.Euler(0, 0, 90));
        var first = pool.GetChild(0);
        Assert.Equal((20, true, false), (pool.childCount, first.gameObject.activeSelf, pool.GetChild(1).gameObject.activeSelf));
        Assert.Equal((1f, 2f, 0.1f, 1f), (first.position.x, first.position.y, first.localScale.x, first.right.y));
        for (var i = 1; i < 21; i++) waveManager.CreateWave(new Vector2(i, 0), Quaternion.Euler(0, 0, 0));
        Assert.Equal((19f, 1f), (pool.GetChild(19).position.x, first.position.x));
    }

    [Fact]
    public void MotorMovesByVelocityAndStopsWherePlaced()
    {
        var motor = Make<MovingPlatformMotor2D>(typeof(MovingPlatformMotor2D));
        motor.velocity = new Vector2(1, 0);
        Frames(50);
        Assert.Equal(1f, motor.position.x, 3);
        motor.position = new Vector2(5, 5);
        Assert.Equal(1f, motor.previousPosition.x, 3);
        Frames(10);
        Assert.Equal((5f, 5f), (motor.position.x, motor.position.y));
    }

    [Fact]
    public void WallSlidesOpenByItsOffsetStopsAndSlidesBack()
    {
        var wall = Make<WallController>(typeof(MovingPlatformMotor2D), typeof(WallController));
        wall.openOffset = new Vector2(0, 3);
        Frames(1);
        wall.Open();
        Frames(50);
        Assert.InRange(wall.transform.position.y, 1.5f, 2.5f);
        Frames(100);
        Assert.Equal(3f, wall.transform.position.y);
        wall.Close();
        Frames(150);
        Assert.Equal(0f, wall.transform.position.y);
    }
}
