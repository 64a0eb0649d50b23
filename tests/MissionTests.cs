/*
 * Runs missions through the Play helpers and checks the state they set up. It covers the start
 * sequence from the map, survival counts and engine force for each mission range, the distance
 * score, and the two ways a collection mission can end: boosting to completion or running out of
 * time. Assertions read the host's screen text and the PlayAreaManager fields reached through
 * Area.
 */
using System.Linq;
using MoreMountains.HighroadEngine;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{

    [Fact]
    public void MissionStartsWithItsTruckMessageAndCountdown()
    {
        var host = Play.MainScreen(null, 60);
        Play.Challenges(12, 1, 2);
        string screen = Play.StartFromMap(host, 12);
        // The mission text on screen must match what GetMissionInfo(1, 12) returns, so the screen
        // and the database entry agree.
        Assert.Contains("missionTxt: " + ExistingDBScript.Instance.GetMissionInfo(1, 12), screen);
        Assert.Equal("PlayerCar1", Area.car.name);
        // The count check makes sure only the twelfth mission object (index 11) is active and
        // nothing is left over from another mission.
        Assert.True(Area.Missions[11].activeSelf && Area.Missions.Count(m => m.activeSelf) == 1);
        Assert.Equal(1, ExistingDBScript.Instance.challenge_1);
        // Mission 12 adds 75 to the base engine force of 200.
        Assert.Equal(200 + 75, Area.solidController.EngineForce);
        Assert.Equal(3, Area.survivePanel.totalSurvival);
        Assert.False(PlayAreaManager.gamestart);

        // The waits add up: the screen shows 3 after 1 s, 2 after 2.2 s and Go after 4.6 s, and
        // play starts by 5.8 s.
        Assert.Contains("numbers: 3", host.Run("wait 1"));
        Assert.Contains("numbers: 2", host.Run("wait 1.2"));
        Assert.Contains("numbers: Go", host.Run("wait 2.4"));
        host.Run("wait 1.2");
        Assert.True(PlayAreaManager.gamestart);
        float z = Area.car.transform.position.z;
        host.Run("wait 1");
        Assert.True(Area.car.transform.position.z > z + 10);
        var ahead = Area.obstaclePooling.Obstacle.Where(o => o.activeSelf).ToList();
        // Every active obstacle must sit beyond z = 80, so the road just ahead of the starting car
        // is clear.
        Assert.True(ahead.Count >= 3 && ahead.All(o => o.transform.position.z > 80));
        Assert.False(Area.coinPooling.gameObject.activeSelf);
        Assert.Equal(new[] { 5, 6, 7, 8 }, Area.obstaclePooling.randomNumberLists[1].constantNumber);
        Assert.Equal(new[] { 46, 47, 48, 49, 50 }, Area.obstaclePooling.randomNumberLists[11].constantNumber);
    }

    /// <summary>
    /// Each row gives a mission, its survival count and the force added to the base 200; for
    /// example, mission 16 has 5 survivals and a force of 285.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 0)]
    [InlineData(16, 5, 85)]
    [InlineData(35, 2, 0)]
    [InlineData(45, 4, 75)]
    [InlineData(56, 5, 95)]
    public void SurvivalsAndEngineForceGoByMissionRange(int mission, int survivals, int extraForce)
    {
        Play.Mission(mission);
        Assert.Equal(survivals, Area.survivePanel.totalSurvival);
        Assert.Equal(200 + extraForce, Area.solidController.EngineForce);
    }

    [Fact]
    public void DistanceScoreIsAnEighthOfTheWay()
    {
        var host = Play.Mission(31);
        Assert.Equal("Port", host.Scene);
        string screen = host.Run("wait 10");
        // The score is the car's z divided by 8 and truncated; for example, z = 403 gives 50,
        // shown on screen as 50/500.
        int score = (int)(Area.car.transform.position.z / 8);
        Assert.Equal(score, Area.car.score);
        Assert.Contains("targetTxt: " + score + "/500", screen);
    }

    [Theory]
    [InlineData(2, "Coin", 500)]
    [InlineData(32, "Coin", 500)]
    [InlineData(8, "Shield", 2)]
    [InlineData(21, "Pumpkin", 5)]
    [InlineData(33, "Diamond", 2)]
    [InlineData(37, "Heart", 2)]
    [InlineData(51, "Pumpkin", 5)]
    public void CollectionMissionsBoostToTheEndOnceTheTargetIsMet(int mission, string tag, int target)
    {
        var host = Play.Mission(mission);
        if (tag == "Coin") Play.CollectCoins(host, target);
        // Coins are all gathered by the single call above, so the loop starts at the target and
        // does nothing for them; other tags are collected one at a time.
        for (int i = tag == "Coin" ? target : 0; i < target; i++) Play.Collect(host, tag);
        Assert.Contains("targetTxt: " + target + "/" + target, host.Describe());
        Assert.True(Area.car.booster.activeSelf);
        Assert.Equal(5f, Area.playMenu.timerSpeed);
        // The faster clock and the boost should reach the complete panel within 60 seconds.
        Play.WaitUntil(host, () => host.IsOpen(Area.completePanel), 60, "complete panel");
        Assert.False(host.IsOpen(Area.failedPanel));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(8)]
    [InlineData(21)]
    [InlineData(33)]
    [InlineData(37)]
    public void CollectionMissionsFailWhenTimeRunsOut(int mission)
    {
        var host = Play.Mission(mission);
        // The 62-second limit covers the 50-second mission timer plus the start countdown.
        Play.WaitUntil(host, () => host.IsOpen(Area.failedPanel), 62, "failed panel");
        Assert.False(host.IsOpen(Area.completePanel));
    }
}
