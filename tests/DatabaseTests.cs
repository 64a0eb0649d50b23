/*
 * The saved player record is checked in two ways. A fresh data folder starts from the shipped row,
 * and changes saved through UpdateUserData are read back by a new Host on the same folder. A
 * database copy that fails partway must not be left behind for the next DataService.
 */
using UnityEngine;
using Xunit;

public class DatabaseTests : GameTest
{
    [Fact]
    public void NewPlayerReadsTheShippedRowAndSavesBackToRowZero()
    {
        string folder = Play.NewFolder();
        new Host(folder);
        var db = ExistingDBScript.Instance;
        Assert.Equal(("Player", 100, 10, 12), (db.userName, db.totalCoins, db.totalGold, db.totalFuelTanks));

        db.totalCoins = 150;
        db.totalFuelTanks = 3;
        db.UpdateUserData();

        new Host(folder);
        Assert.Equal(150, ExistingDBScript.Instance.totalCoins);
        // Column 4 of row 0 holds the fuel tank count as text, so the 3 saved above reads back as
        // "3".
        Assert.Equal("3", ExistingDBScript.Instance.GetUserInfo(4, 0));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void AFailedFirstCopyIsNotKept()
    {
        Application.persistentDataPath = Play.NewFolder();
        string bundle = Application.dataPath;
        Application.dataPath = Play.NewFolder();
        // With dataPath pointing at an empty folder, there is no shipped database to copy, so the
        // constructor throws. The second DataService, made once the real dataPath is back, can
        // only find user 0 if no broken file was kept from the first try.
        try { Assert.Throws<System.IO.IOException>(() => new DataService("Mad Survivor & Death Drift.db")); }
        finally { Application.dataPath = bundle; }
        Assert.NotNull(new DataService("Mad Survivor & Death Drift.db").GetUser(0));
    }
}
