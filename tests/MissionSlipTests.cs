/*
 * Checks that meeting mission 6's coin target early makes the play timer run five times faster and
 * gives a boost lasting about as long as the seconds already used.
 */
using Xunit;

public class MissionSlipTests : GameTest
{
    [Fact]
    public void Mission6EarlyTargetSpeedsTheClockAndBoostsForTheTimeUsed()
    {
        var host = Play.Mission(6);
        var menu = PlayAreaManager.instance.playMenu;
        Play.CollectCoins(host, 500);
        float used = 50 - menu.timerCounter;

        Assert.Equal(5f, menu.timerSpeed);
        Assert.InRange(PlayAreaManager.instance.car.boostTimer, used - 0.2f, used + 0.2f);
        float before = menu.timerCounter;
        host.Wait(1);
        Assert.InRange(before - menu.timerCounter, 4.5f, 5.5f);
    }
}
