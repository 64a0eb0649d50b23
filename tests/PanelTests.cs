/*
 * Exercises the end-of-mission panels, the pause panel, play-time banking, the FPS readout and the
 * material factory. Most tests start a mission with Play, then either drive to the complete or
 * failed panel or force it open. They press its buttons through host commands and check what is
 * stored in Db and PlayerPrefs: coins, fuel tanks, the current mission and the unlock record.
 * Costs for retry, next and skip are asserted as differences from values read just before the
 * press, so the tests do not depend on starting balances.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class PanelTests : GameTest
{

    /// <summary>
    /// Waits up to 400 seconds for the complete panel, then 3 more seconds so the results such as
    /// the star count are on screen, and returns that screen.
    /// </summary>
    static string DriveToTheEnd(Host host)
    {
        Play.WaitUntil(host, () => host.IsOpen(Area.completePanel), 400, "complete panel");
        return host.Run("wait 3");
    }

    /// <summary>Mission n, won at once, its complete panel open.</summary>
    static Host Completed(int n)
    {
        var host = Play.Mission(n);
        Area.completePanel.CompletedMission();
        host.Run("wait 3");
        return host;
    }

    [Fact]
    public void CompletePanelBanksTheRunAndAdvancesTheMission()
    {
        var host = Play.Mission(5);
        Play.Challenges(3, 13, 8);
        // One touched coin and one fuel tank pickup; the banked totals below count these as 1 coin
        // and 2 tanks.
        host.Run("touch Coin");
        Play.Collect(host, "FuelTank");
        int coins = Db.totalCoins, fuel = Db.totalFuelTanks;
        string screen = DriveToTheEnd(host);
        Assert.Contains("stars: 3", screen);
        Assert.Equal((coins + 1, fuel + 2), (Db.totalCoins, Db.totalFuelTanks));
        Assert.Equal((1, 2, 1), (Db.challenge_1, Db.challenge_2, Db.challenge_3));
        // The three stars are stored under GetMissionInfo(2, 5), and the Mission pref moves on to
        // 6.
        Assert.Equal("3", Db.GetMissionInfo(2, 5));
        Assert.Equal(6, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("60", Db.GetCompletedMissions(2, 1));

        fuel = Db.totalFuelTanks;
        // After two retry presses the mission stays at 5 and only 3 tanks are charged in total, so
        // the second press must not charge again.
        host.Run("press CompletePanel.RetryClick");
        host.Run("press CompletePanel.RetryClick");
        Assert.Equal((5, fuel - 3), (PlayerPrefs.GetInt("Mission"), Db.totalFuelTanks));
        host.Run("wait 1.1");
        Assert.True(Area.Missions[4].activeSelf);
        host.Run("wait 7");
        DriveToTheEnd(host);
        host.Run("press CompletePanel.NextClick");
        // Retry, the second win and Next together leave the fuel 7 below the value read before
        // retrying.
        Assert.Equal(fuel - 7, Db.totalFuelTanks);
        host.Run("wait 1.1");
        Assert.True(Area.Missions[5].activeSelf);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 2)]
    [InlineData(3, 1)]
    public void StarsGoBySecondChancesUsed(int used, int stars)
    {
        var host = Play.Mission(1);
        Area.survivePanel.totalSurvival -= used;
        Area.car.transform.position = new Vector3(0, 0, 8 * 500);
        Assert.Contains("stars: " + stars, DriveToTheEnd(host));
        Assert.Equal(stars.ToString(), Db.GetMissionInfo(2, 1));
    }

    [Fact]
    public void TheLastMissionStaysTheLast()
    {
        // Completing 59 moves the Mission pref to 60, and retry goes back to the mission just
        // played. Completing 60 keeps it at 60, because there is no mission after it.
        var host = Completed(59);
        Assert.Equal(60, PlayerPrefs.GetInt("Mission"));
        host.Run("press CompletePanel.RetryClick");
        Assert.Equal(59, PlayerPrefs.GetInt("Mission"));

        host = Completed(60);
        Assert.Equal(60, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("60", Db.GetCompletedMissions(2, 1));
        host.Run("press CompletePanel.RetryClick");
        Assert.Equal(60, PlayerPrefs.GetInt("Mission"));
    }

    [Fact]
    public void MissionThirtyLeadsOnToThePortScene()
    {
        // Next after mission 30 switches to the Port scene, where the first mission object is
        // active.
        var host = Completed(30);
        host.Run("press CompletePanel.NextClick");
        Assert.Contains("scene: Port", host.Run("wait 1.1"));
        Assert.True(Area.Missions[0].activeSelf);

        host = Play.Mission(30);
        // Skipping from the failed panel takes 300 coins down to 200 and moves to mission 31; the
        // second press is not charged.
        Db.totalCoins = 300;
        Area.failedPanel.FailedMission();
        host.Run("press FailedPanel.NextMission");
        host.Run("press FailedPanel.NextMission");
        Assert.Contains("scene: Port", host.Run("wait 1.1"));
        Assert.Equal((31, 200), (PlayerPrefs.GetInt("Mission"), Db.totalCoins));
    }

    [Fact]
    public void RateOfferComesBeforeNextWhenDue()
    {
        var host = Play.Mission(1);
        // With RateUs at 1, Next opens the rate offer instead of moving on, costs no fuel and sets
        // RateUs to 3.
        PlayerPrefs.SetInt("RateUs", 1);
        Area.car.transform.position = new Vector3(0, 0, 8 * 500);
        DriveToTheEnd(host);
        int fuel = Db.totalFuelTanks;
        Assert.Contains("[RateUS]", host.Run("press CompletePanel.NextClick"));
        Assert.Equal((fuel, 3), (Db.totalFuelTanks, PlayerPrefs.GetInt("RateUs")));
        host.Run("press RateUS.RateUSLater");
        // Three tanks are too few for Next, so it shows the shortage message, and Home goes back
        // to the main screen.
        Db.totalFuelTanks = 3;
        Assert.Contains("You dont have enough FuelTanks to Play Next Mission !", host.Run("press CompletePanel.NextClick"));
        Assert.Contains("scene: Main_Screen", host.Run("press CompletePanel.HomeClick"));
    }

    [Fact]
    public void FailedPanelRetriesOrSkipsForAPrice()
    {
        var host = Play.Mission(7);
        // With no survivals left, the crash goes straight to the failed panel, which still banks
        // the one coin, making the total 101.
        Area.survivePanel.totalSurvival = 0;
        host.Run("touch Coin");
        host.Run("touch Obstacle");
        string screen = host.Run("wait 2.1");
        Assert.Contains("coinCollectTxt: 1", screen);
        Assert.Equal(101, Db.totalCoins);

        int fuel = Db.totalFuelTanks;
        host.Run("press FailedPanel.Restart");
        host.Run("wait 1.1");
        Assert.Equal((7, fuel - 3), (PlayerPrefs.GetInt("Mission"), Db.totalFuelTanks));
        Assert.False(host.IsOpen(Area.failedPanel));

        // Two tanks are below the retry cost of 3 seen above, so Restart shows the shortage
        // message. Skipping then takes 100 of the 101 coins, and a later skip with 1 coin is
        // refused.
        Db.totalFuelTanks = 2;
        Area.failedPanel.FailedMission();
        Assert.Contains("You dont have enough FuelTanks to Retry Mission !", host.Run("press FailedPanel.Restart"));
        host.Run("press UtilityMessagePanel.CloseClick");
        host.Run("press FailedPanel.NextMission");
        host.Run("wait 1.1");
        Assert.Equal((8, 1), (PlayerPrefs.GetInt("Mission"), Db.totalCoins));
        Assert.True(Area.Missions[7].activeSelf);
        Area.failedPanel.FailedMission();
        Assert.Contains("You dont have enough Coins to Skip Mission !", host.Run("press FailedPanel.NextMission"));
    }

    [Fact]
    public void SkippingRaisesTheUnlockRecord()
    {
        var host = Play.MainScreen();
        Play.StartFromMap(host, 1);
        // Skipping mission 1 raises the unlock record to 2 even though the mission was never won.
        Area.failedPanel.FailedMission();
        host.Run("press FailedPanel.NextMission");
        Assert.Equal("2", Db.GetCompletedMissions(2, 1));
    }

    [Fact]
    public void PauseStopsTimeUntilContinue()
    {
        var host = Play.Mission(2);
        // Pause followed by continue must leave time running at scale 1. A second pause holds
        // timeScale at 0, which freezes the mission timer.
        host.Run("press PlayMenuPanel.PauseClick");
        host.Run("press PausePanel.ContinueClick");
        host.Run("wait 1");
        Assert.Equal(1, Time.timeScale);

        Assert.Contains("[PausePanel]", host.Run("press PlayMenuPanel.PauseClick"));
        host.Run("wait 1");
        Assert.Equal(0, Time.timeScale);
        float left = Area.playMenu.timerCounter;
        host.Run("wait 2");
        Assert.Equal(left, Area.playMenu.timerCounter);
        Assert.Contains("missionNoTxt: Mission 2", host.Describe());
        Assert.DoesNotContain("[PausePanel]", host.Run("press PausePanel.ContinueClick"));
        host.Run("wait 1");
        Assert.True(Area.playMenu.timerCounter < left);

        host.Run("press PlayMenuPanel.PauseClick");
        host.Run("wait 1");
        // Restarting from pause sets timeScale back to 1 and the timer back to its full 50.
        host.Run("press PausePanel.RestartClick");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(50, Area.playMenu.timerCounter);
        Assert.Contains("scene: Main_Screen", host.Run("press PausePanel.HomeClick"));
    }

    [Fact]
    public void LeavingAPlaySceneAddsTheSecondsPlayed()
    {
        var host = Play.Mission(1);
        Play.Challenges(7, 1, 2);
        host.Run("wait 20");
        // The played seconds are timerCounter truncated to a whole number; leaving the scene
        // writes them to GetUserInfo(5) and to challenge_1.
        int played = (int)Area.timerCounter;
        host.Run("press PausePanel.HomeClick");
        Assert.Equal(played.ToString(), Db.GetUserInfo(5));
        Assert.Equal(played, Db.challenge_1);
    }

    [Fact]
    public void FpsDisplayShowsFrameTimeAndRate()
    {
        // Host frames are 50 ms apart, so the display shows 1000 / 50 = 20 fps.
        Assert.Contains("gui: 50.0 ms (20 fps)", Play.Mission(1).Describe());
    }

    [Fact]
    public void MaterialFactoryMakesOneMaterialPerShaderUntilDisposed()
    {
        // Get returns the same cached material for the same shader, named with a PostFX prefix,
        // and throws ArgumentException for an unknown shader. After Dispose and one frame, the
        // material compares equal to null as destroyed Unity objects do, and Get builds a new one.
        var factory = new MaterialFactory();
        var blit = factory.Get("Unlit/Texture");
        Assert.Same(blit, factory.Get("Unlit/Texture"));
        Assert.Equal("PostFX - Texture", blit.name);
        Assert.Throws<System.ArgumentException>(() => factory.Get("Hidden/Missing"));
        var host = Play.NewPlayer();
        factory.Dispose();
        host.Frame();
        Assert.True(blit == null);
        Assert.NotSame(blit, factory.Get("Unlit/Texture"));
    }
}
