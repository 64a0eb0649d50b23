/*
 * Boss missions are driven through the test host, and the tests check three things: rocket pickups
 * wear the boss down, its weapons crash the truck, and running out of time fails the mission. Each
 * test starts a mission with Play, then moves time forward with WaitUntil or Wait, which take a
 * limit in seconds and a label for the failure. It then asserts on scene objects and on the text
 * the host describes or returns from Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{

    /// <summary>
    /// The same fight is played in each mission from 10 to 60 in steps of ten, and each is expected
    /// to spawn a boss far ahead of the truck, with obstacles off and coins on.
    /// </summary>
    [Theory]
    [InlineData(10)]
    [InlineData(20)]
    [InlineData(30)]
    [InlineData(40)]
    [InlineData(50)]
    [InlineData(60)]
    public void ThreeRocketsDestroyTheBossAndTheMissionCompletes(int mission)
    {
        var host = Play.Mission(mission);
        Play.Challenges(11, 1, 2);
        var boss = Boss.instance;
        Assert.True(boss.transform.position.z > Area.car.transform.position.z + 100);
        Assert.False(Area.obstaclePooling.gameObject.activeSelf);
        Assert.Contains(Area.coinPooling.Obstacle, g => g.activeSelf);

        // Each rocket takes 34 from the boss's life: 100 becomes 66, then 32. The third rocket,
        // sent after the loop, takes it below zero, which ends the boss run.
        foreach (int life in new[] { 66, 32 })
        {
            Play.Collect(host, "RocketBomb");
            Play.WaitUntil(host, () => boss.bossLife == life, 5, "rocket hit, life " + life);
            Assert.Contains("Boss :" + life + "/100", host.Describe());
        }
        Play.Collect(host, "RocketBomb");
        Play.WaitUntil(host, () => !boss.isRunning, 5, "boss destroyed");
        Assert.True(boss.meshObjects.All(m => m.GetComponent<Rigidbody>() != null));
        Assert.Equal(1, ExistingDBScript.Instance.challenge_1);
        // The booster is only checked after 2.1 seconds, so it is not expected to be active
        // straight after the kill.
        host.Wait(2.1f);
        Assert.True(Area.car.booster.activeSelf);
        Play.WaitUntil(host, () => host.IsOpen(Area.completePanel), 60, "complete panel");
        Assert.True(Social.progress.ContainsKey(Leaderboard.Instance.TEST_Achivment_8));
    }

    [Fact]
    public void BossFiresRocketsThenLasersThatCrashTheTruck()
    {
        var host = Play.Mission(10);
        var boss = Boss.instance;
        Play.WaitUntil(host, () => boss.splineMoveRocket_1.gameObject.activeSelf, 20, "boss rocket fired");
        Vector3 start = boss.splineMoveRocket_1.transform.position;
        host.Wait(0.5f);
        Assert.NotEqual(start, boss.splineMoveRocket_1.transform.position);

        Play.WaitUntil(host, () => host.FindObject("BigLaser") != null, 40, "big laser");
        Assert.Equal(Boss.mode.laser, boss.attackMode);
        int laser = boss.laserNo;
        // Touching the big laser must count one more laser, leave none of the big lasers running,
        // and open the survive panel 2.1 seconds later, which is the crash screen.
        host.Run("touch BigLaser");
        Assert.Equal(laser + 1, boss.laserNo);
        Assert.DoesNotContain(boss.bigLaser, l => l.isRunning);
        Assert.Contains("[SurvivePanel]", host.Run("wait 2.1"));
    }

    [Fact]
    public void TimeUpWithTheBossAliveFails()
    {
        var host = Play.Mission(40);
        // Mission 40 is given 52 seconds to fail without any rocket being collected, so the boss
        // must stop and still have its full 100 life.
        Play.WaitUntil(host, () => host.IsOpen(Area.failedPanel), 52, "failed panel");
        Assert.False(Boss.instance.isRunning);
        Assert.Equal(100, Boss.instance.bossLife);
    }
}
