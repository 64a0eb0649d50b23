/*
 * Covers what happens while driving: pickups shown on the HUD, the magnet, nitro, rocket launchers
 * and crashes with the second-chance panel. Each test starts a mission through Play. It then
 * either moves the car into objects with touch commands or waits for pooled objects to come within
 * reach. Afterwards it reads the car, pooling and launcher fields through Area.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{

    [Fact]
    public void PickUpsCountOnTheHud()
    {
        var host = Play.Mission(3);
        Assert.Contains("earnCoinText: 1", host.Run("touch Coin"));
        // A fuel tank pickup shows 2 on the HUD. Its pooled object in slot 5 stays hidden until
        // the pool places the next one, within 12 seconds.
        Assert.Contains("earnFuelTankText: 2", Play.Collect(host, "FuelTank"));
        Assert.True(Area.obstaclePooling.powerUpObjects[5].activeSelf == false);
        Play.WaitUntil(host, () => Area.obstaclePooling.powerUpObjects[5].activeSelf, 12, "next fuel tank placed");
    }

    [Fact]
    public void MagnetPullsAndCountsCoinsInReachUntilItRunsOut()
    {
        var host = Play.Mission(6);
        // Waits until the magnet power-up is less than 2 units ahead of the car before touching
        // it, so no coins have been counted yet.
        Play.WaitUntil(host, () => host.FindObject("MagnetPower")?.transform.position.z < Area.car.transform.position.z + 2, 30, "magnet reached");
        Assert.Equal(0, Area.car.totalCoins);
        host.Run("touch MagnetPower");
        string screen = host.Run("wait 3");
        Assert.True(Area.car.totalCoins > 0);
        Assert.Contains("earnCoinText: " + Area.car.totalCoins, screen);

        Play.WaitUntil(host, () => !Area.car.magnet.activeSelf, 10, "magnet runs out");
        // When the magnet runs out it must still be a child of the car, and no more coins arrive
        // in the next 3 seconds.
        Assert.Equal(Area.car.transform, Area.car.magnet.transform.parent);
        int coins = Area.car.totalCoins;
        host.Run("wait 3");
        Assert.Equal(coins, Area.car.totalCoins);
    }

    [Fact]
    public void NitroBoostsWithoutCrashesThenBlinks()
    {
        var host = Play.Mission(4);
        float force = Area.solidController.EngineForce;
        Play.Collect(host, "Nitro");
        Assert.True(Area.car.booster.activeSelf);
        // Nitro adds boostForce to the engine force and makes obstacles harmless: the body does
        // not turn kinematic as it does in a normal crash.
        Assert.Equal(force + Area.car.boostForce, Area.solidController.EngineForce);
        host.Run("touch Obstacle");
        Assert.False(Area.car.rb.isKinematic);
        host.Wait(Area.car.boostTimer + 1);
        Assert.False(Area.car.booster.activeSelf);
        Assert.Equal(force, Area.solidController.EngineForce);
        // After the boost the car blinks using the transparent material. Five seconds later its
        // layer is back to 0, and crashes count again.
        Assert.Equal(Area.car.transparentMat, Area.car.meshRenderers[0].material);
        host.Wait(5);
        Assert.Equal(0, Area.car.gameObject.layer);
        host.Run("touch Obstacle");
        Assert.True(Area.car.rb.isKinematic);
    }

    [Fact]
    public void LaunchersWarnThenFireDownThatLane()
    {
        var host = Play.Mission(11);
        var launchers = Area.launchers;
        // A warning marker appears first. Within timeWaitIndicator + 1 seconds a rocket fires in
        // the marker's x lane and the marker hides.
        Play.WaitUntil(host, () => launchers.rocketPoints.Any(p => p.activeSelf), 20, "warning marker");
        var marker = launchers.rocketPoints.First(p => p.activeSelf);
        float x = marker.transform.localPosition.x;
        Play.WaitUntil(host, () => launchers.rockets.Any(r => r.activeSelf), launchers.timeWaitIndicator + 1, "rocket fired");
        var rocket = launchers.rockets.First(r => r.activeSelf);
        Assert.False(marker.activeSelf);
        Assert.Equal(x, rocket.transform.localPosition.x);
        float z = rocket.transform.localPosition.z;
        host.Wait(1);
        // The rocket's z falls by speedRockets each second, checked to whole units (precision 0).
        Assert.Equal(z - launchers.speedRockets, rocket.transform.localPosition.z, 0);
        host.Run("touch Rocket");
        // Hitting a rocket splits its mesh, and the rocket is switched off within 2.1 seconds.
        Assert.True(rocket.GetComponentInChildren<MeshSplit>().isSplit);
        host.Wait(2.1f);
        Assert.False(rocket.activeSelf);
    }

    [Fact]
    public void OverlappingWarningsEachFireDownTheirOwnLane()
    {
        var host = Play.Mission(11);
        var launchers = Area.launchers;
        // Three warnings one second apart overlap. Fired lanes are collected on every poll,
        // because a rocket can go inactive before the last marker hides.
        launchers.no_ofGenerate = 3;
        launchers.timeDelayforGenerate = 1;
        Play.WaitUntil(host, () => launchers.rocketPoints.All(p => p.activeSelf), 20, "three warnings");
        var lanes = launchers.rocketPoints.Select(p => p.transform.localPosition.x).ToHashSet();
        var fired = new HashSet<float>();
        Play.WaitUntil(host, () =>
        {
            fired.UnionWith(launchers.rockets.Where(r => r.activeSelf).Select(r => r.transform.localPosition.x));
            return launchers.rocketPoints.All(p => !p.activeSelf);
        }, launchers.timeWaitIndicator + 3, "every warning hidden");
        // Every warned lane must appear among the fired lanes.
        Assert.Subset(fired, lanes);
    }

    [Fact]
    public void CrashOffersASecondChanceForCoinsOrAVideo()
    {
        var host = Play.Mission(1);
        // A crash makes the body kinematic. The survive panel opens between 1 and 2.1 seconds
        // later, and its countdown shows 10.
        host.Run("touch Obstacle");
        Assert.True(Area.car.rb.isKinematic);
        Assert.DoesNotContain("[SurvivePanel]", host.Run("wait 1"));
        Assert.Contains("[SurvivePanel]", host.Run("wait 1.1"));
        Assert.Contains("timerTxt: 10", host.Run("wait 0.5"));

        // Paying with coins takes 100 down to 50 and uses one survival (3 to 2). It also restores
        // physics and resumes the game.
        string screen = host.Run("press SurvivePanel.Survive_Coin");
        Assert.DoesNotContain("[SurvivePanel]", screen);
        Assert.Equal((50, 2), (Db.totalCoins, Area.survivePanel.totalSurvival));
        Assert.False(Area.car.rb.isKinematic);
        Assert.True(PlayAreaManager.gamestart);

        host.Wait(5);
        host.Run("touch Wall");
        host.Wait(2.1f);
        // With no network the video option is refused; once the network is reachable, it gives the
        // continue and uses another survival.
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("No Internet Connection !", host.Run("press SurvivePanel.Survive_Video"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        host.Run("press SurvivePanel.Survive_Video");
        Assert.Equal(1, Area.survivePanel.totalSurvival);
        host.Wait(5);
        // With 20 coins, less than the 50 charged, the coin option is refused, and when the
        // panel's countdown runs out the failed panel opens.
        Db.totalCoins = 20;
        host.Run("touch Bomb");
        host.Wait(2.1f);
        Assert.Contains("You dont have enough Coins to Continue !", host.Run("press SurvivePanel.Survive_Coin"));
        Play.WaitUntil(host, () => host.IsOpen(Area.failedPanel), 12, "countdown runs out");
        Assert.False(Area.survivePanel.gameObject.activeSelf);
    }

    [Fact]
    public void NoSurvivalsLeftFailsStraightAway()
    {
        var host = Play.Mission(1);
        // With zero survivals, a crash skips the survive panel and fails at once.
        Area.survivePanel.totalSurvival = 0;
        host.Run("touch Obstacle");
        host.Wait(2.1f);
        Assert.True(host.IsOpen(Area.failedPanel));
        Assert.False(Area.survivePanel.gameObject.activeSelf);
    }
}
