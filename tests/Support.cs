using System;
using System.IO;
using Xunit;

// The engine stand-in is one per process, as Unity is one per app.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A test fails when a script threw along the way, as Unity's console would show.</summary>
public abstract class GameTest : IDisposable
{
    protected static ExistingDBScript Db { get { return ExistingDBScript.Instance; } }
    protected static MainBaseManager Main { get { return MainBaseManager.instance; } }
    protected static PlayAreaManager Area { get { return PlayAreaManager.instance; } }

    public void Dispose() { Assert.Empty(UnityEngine.Debug.exceptions); }
}

/// <summary>Starts the game through host/, in a folder of its own, as a player would.</summary>
public static class Play
{
    public static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static Host NewPlayer() { return new Host(NewFolder()); }

    /// <summary>From the main screen: the map, mission n, its goal typed out, Start (pressed that many
    /// times in a row), into the play scene.</summary>
    public static string StartFromMap(Host host, int n, int presses = 1)
    {
        host.Run("tap Map");
        host.Run("press SelectMission.SelectLevel " + n);
        host.Run("wait 3");
        for (int i = 0; i < presses; i++) host.Run("press SelectMission.StartMission");
        return host.Run("wait 1.2");
    }

    /// <summary>A guest with every mission unlocked plays mission n from the map, past the countdown.</summary>
    public static Host Mission(int n)
    {
        var host = MainScreen(null, 60);
        StartFromMap(host, n);
        host.Run("wait 6");
        Assert.True(PlayAreaManager.gamestart, "mission " + n + " started");
        return host;
    }

    /// <summary>Lets the game run until the condition holds, at most the given seconds.</summary>
    public static void WaitUntil(Host host, Func<bool> condition, float seconds, string what)
    {
        for (float t = 0; t < seconds && !condition(); t += host.frameSeconds) host.Frame();
        Assert.True(condition(), what);
    }

    /// <summary>Waits for a pick-up with this tag to be placed, then drives into it.</summary>
    public static string Collect(Host host, string tag)
    {
        WaitUntil(host, () => host.FindObject(tag) != null, 30, tag + " placed");
        string screen = host.Run("touch " + tag);
        host.Wait(1.1f);
        return screen;
    }

    /// <summary>Drives into coin after coin until the truck holds n, or the mission's time is up.</summary>
    public static void CollectCoins(Host host, int n)
    {
        while (PlayAreaManager.instance.car.totalCoins < n && PlayAreaManager.instance.playMenu.timerCounter > 0)
            if (host.Run("touch Coin").StartsWith("nothing")) host.Frame();
    }

    /// <summary>Which challenge each of the three daily slots counts.</summary>
    public static void Challenges(params int[] ids)
    {
        var db = ExistingDBScript.Instance;
        db.challengeNo.Clear();
        db.challengeNo.AddRange(ids);
        db.challenge_1 = db.challenge_2 = db.challenge_3 = 0;
    }

    /// <summary>A new guest on the main screen, marketing poster closed.</summary>
    public static Host MainScreen(string folder = null, int unlocked = 1)
    {
        var host = new Host(folder ?? NewFolder());
        ExistingDBScript.Instance.ds.UpdateMission(1, 1, unlocked);
        host.Run("press StartPanel.TickClick");
        host.Run("press StartPanel.GuestClick");
        host.Run("press Marketing.ClosePoster");
        return host;
    }
}
