/*
 * Plays a fresh guest from the start panel through a fuel purchase and the first mission, checking
 * the header values, the scene changes and the saved mission results along the way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGuestBuysFuelAndCompletesMissionOne()
    {
        var host = Play.NewPlayer();
        host.Run("press StartPanel.TickClick");
        string screen = host.Run("press StartPanel.GuestClick");
        Assert.Contains("scene: Main_Screen", screen);
        Assert.Contains("coinTxt: 100 | goldTxt: 10 | fuelTxt: 12", screen);

        host.Run("press Marketing.ClosePoster");
        host.Run("press HeaderPanel.FuelPlusClick");
        screen = host.Run("press FuelPanel.fuelPurchaseClick 1");
        // Fuel pack 1 trades 2 gold for 5 tanks, so 10 gold becomes 8 and 12 tanks become 17.
        Assert.Contains("goldTxt: 8 | fuelTxt: 17", screen);
        host.Run("press HeaderPanel.ShopBackClick");

        host.Run("tap Map");
        host.Run("press SelectMission.SelectLevel 1");
        host.Run("wait 2");
        host.Run("press SelectMission.StartMission");
        screen = host.Run("wait 1.2");
        Assert.Contains("scene: Halloween", screen);
        Assert.Equal(13, ExistingDBScript.Instance.totalFuelTanks);

        screen = host.Run("wait 4");
        Assert.Contains("numbers: 1", screen);
        host.Run("wait 20");
        Assert.True(PlayAreaManager.instance.car.score > 0);
        // Fixing the run's coins at 7 makes the payout checkable: the 100 starting coins plus 7
        // give the 107 asserted once the complete panel shows.
        PlayAreaManager.instance.car.totalCoins = 7;

        screen = host.Run("wait 200");
        Assert.Contains("[CompletePanel]", screen);
        Assert.Contains("stars: 3", screen);
        Assert.Equal(107, ExistingDBScript.Instance.totalCoins);
        Assert.Equal("2", ExistingDBScript.Instance.GetCompletedMissions(2, 1));
        Assert.Equal("3", ExistingDBScript.Instance.GetMissionInfo(2, 1));
        // Any exception logged during the whole run fails the test.
        Assert.Empty(Debug.exceptions);
    }
}
