/*
 * Keeps one component alive across scenes. It opens the game's SQLite database through DataService
 * and returns single columns of stored rows as text. Awake loads the player's totals from user row
 * 0 into public fields and rebuilds the pool of unused challenge numbers from PlayerPrefs. Each
 * getter fetches a row by Id, splits the row's ToString on commas and returns one column.
 * Challenge progress goes from Challenge_Count to SetChallengeAchieve, which adds to one of three
 * counters and saves it to the matching Mission_Selected row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExistingDBScript : MonoBehaviour
{
    [Header("UserData")]
    public string userName;
    public int totalCoins;
    public int totalGold;
    public int totalFuelTanks;
    public int totalSurviveTime;
    /// <summary>
    /// Progress counters for the Mission_Selected rows with Id 1, 2 and 3, in that order.
    /// SetChallengeAchieve adds to them and UpdateMissionSelection saves all three.
    /// </summary>
    public int challenge_1, challenge_2, challenge_3;
    public DataService ds;

    [Header("Challenges")]
    public List<int> challengeID = new List<int>();
    public List<int> challengeRandomID = new List<int>();
    public List<int> challengeNo = new List<int>();

    /// <summary>
    /// Set by the first Awake to run and returned by Instance. It is null until that Awake has run.
    /// </summary>
    private static ExistingDBScript instance = null;

    private void Awake()
    {
        // A later copy destroys its own object and returns before opening the database, so only
        // the first instance holds state.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

        // The reads below all go through ds, so the database must be opened first.
        ds = new DataService("Mad Survivor & Death Drift.db");

        // Reads columns 1 to 5 of user row 0. int.Parse throws if a column is not a whole number,
        // and GetUserInfo throws if row 0 is missing.
        userName = GetUserInfo(1, 0);
        totalCoins = int.Parse(GetUserInfo(2, 0));
        totalGold = int.Parse(GetUserInfo(3, 0));
        totalFuelTanks = int.Parse(GetUserInfo(4, 0));
        totalSurviveTime = int.Parse(GetUserInfo(5, 0));

        for (int i = 1; i <= 30; i++)
        {
            challengeID.Add(i);
        }

        // Used numbers are stored under keys Challenges_1 upward. Reading stops at the first key
        // holding 0, which is also what PlayerPrefs.GetInt returns for a key that was never set.
        for (int i = 1; i <= 30; i++)
        {
            if (!PlayerPrefs.GetInt("Challenges_" + i).Equals(0))
            {
                challengeRandomID.Add(PlayerPrefs.GetInt("Challenges_" + i));
            }
            else
            {
                break;
            }
        }

        if (challengeRandomID.Count > 0)
        {
            for (int i = 0; i < challengeRandomID.Count; i++)
            {
                challengeID.Remove(challengeRandomID[i]);
            }
        }


        // With fewer than three numbers left, all 30 go back into the pool and every stored key is
        // reset to 0. For example, 28 used numbers leave 2 and trigger this reset.
        if (challengeID.Count < 3)
        {
            challengeID.Clear();

            for (int i = 1; i <= 30; i++)
            {
                challengeID.Add(i);
            }
            for (int i = 1; i <= 30; i++)
            {
                PlayerPrefs.SetInt("Challenges_" + i, 0);
            }
            challengeRandomID.Clear();
        }
    }

    public static ExistingDBScript Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// FirstOrDefault gives null when no row has that Id, and then ToString throws. Column indexes
    /// match the fields only while no text field contains a comma.
    /// </summary>
    public string GetUserInfo(int columnNo, int rowNo = 0)
    {
        var d = ds.GetUser(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetShop_GoldInfo(int columnNo, int rowNo)
    {
        var d = ds.GetGold_Shop(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetShop_FuelInfo(int columnNo, int rowNo)
    {
        var d = ds.GetFuelTank_Shop(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetShop_Coin(int columnNo, int rowNo)
    {
        var d = ds.GetCoin_Shop(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetShop_Trucks(int columnNo, int rowNo)
    {
        var d = ds.GetTrucks_Shop(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetDailyMissions(int columnNo, int rowNo)
    {
        var d = ds.GetMission(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }
    /// <summary>
    ///  0- Id, 1- Msg, 2- Target, 3- Achieve, 4- ClaimGC, 5&ClaimAmount, 6&Challenge_Id, 7&claimOrNot
    /// </summary>
    public string GetSelectedMissions(int columnNo, int rowNo)
    {
        var d = ds.GetMissionSelected(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetCompletedMissions(int columnNo, int rowNo)
    {
        var d = ds.GetMissionCompleted(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    public string GetMissionInfo(int columnNo, int rowNo)
    {
        var d = ds.GetMissionInfo(rowNo);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        return s[columnNo];
    }

    /// <summary>
    /// Writes the public totals to user row 0, the row Awake read them from. Update changes only a
    /// row that already has that Id.
    /// </summary>
    public void UpdateUserData()
    {
        ds.UpdateUserData(0, userName, totalCoins, totalGold, totalFuelTanks, totalSurviveTime);
    }

    /// <summary>
    /// Update replaces every column, so the row is read first and its other values are passed back
    /// unchanged while Purchased is set to 1.
    /// </summary>
    public void UpdateTruckPurchase(int rowID)
    {
        var d = ds.GetTrucks_Shop(rowID);
        var l = d.ToString();
        string[] s = l.Split(char.Parse(","));
        ds.UpdateUserTrucks(rowID, int.Parse(s[1]), 1, s[3], s[4], s[5], s[6]);
    }

    /// <summary>
    /// DataService.CreateMission drops and recreates the table when id is 1, so a new set of
    /// missions has to be inserted starting with id 1.
    /// </summary>
    public void InsertMission(int id, string msg, int target, int achieve, int claimGC, int claimAmount, int challengeId, string claimOrNot)
    {
        ds.CreateMission(id, msg, target, achieve, claimGC, claimAmount, challengeId, claimOrNot);
    }

    /// <summary>
    /// Writes the row back with only Achieve replaced. Msg comes from s[1], and the numbers are
    /// parsed from s[2], s[4], s[5] and s[6], following Mission_Selected's column order.
    /// </summary>
    public void UpdateMissionSelected(int rowID, int achieve)
    {
        var d = ds.GetMissionSelected(rowID);
        var w = d.ToString();
        string[] s = w.Split(char.Parse(","));
        ds.UpdateMissionSelected(rowID, s[1], int.Parse(s[2]), achieve, int.Parse(s[4]), int.Parse(s[5]), int.Parse(s[6]), s[7]);
    }

    /// <summary>
    /// Keeps Achieve from s[3] and replaces only ClaimOrNot. The type of the second argument, int
    /// or string, decides which overload runs.
    /// </summary>
    public void UpdateMissionSelected(int rowID, string claimOrNot)
    {
        var d = ds.GetMissionSelected(rowID);
        var w = d.ToString();
        string[] s = w.Split(char.Parse(","));
        ds.UpdateMissionSelected(rowID, s[1], int.Parse(s[2]), int.Parse(s[3]), int.Parse(s[4]), int.Parse(s[5]), int.Parse(s[6]), claimOrNot);
    }

    public void UpdateMissionSelection()
    {
        UpdateMissionSelected(1, challenge_1);
        UpdateMissionSelected(2, challenge_2);
        UpdateMissionSelected(3, challenge_3);
    }

    /// <summary>
    /// Challenge numbers 1 to 14 are each handled the same way, and any other number is ignored.
    /// For example, with challengeNo [7, 3, 12], Challenge_Count(3, 2) finds index 1, so
    /// SetChallengeAchieve adds 2 to challenge_2.
    /// </summary>
    public void Challenge_Count(int challengeId, int amount)
    {
        switch (challengeId)
        {
            case 1:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 2:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 3:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 4:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 5:
                if (challengeNo.Contains(challengeId))
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                break;
            case 6:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 7:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 8:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 9:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 10:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 11:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 12:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 13:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
            case 14:
                if (challengeNo.Contains(challengeId))
                {
                    SetChallengeAchieve(challengeNo.IndexOf(challengeId), amount);
                }
                break;
        }
    }

    /// <summary>
    /// This parameter hides the challengeNo list; here it is a slot index that starts at 0.
    /// </summary>
    void SetChallengeAchieve(int challengeNo, int amount)
    {
        // Turns index 0, 1 or 2 into row Id 1, 2 or 3. An index of 3 or more changes no counter,
        // but the display below is still refreshed.
        challengeNo++;
        if (challengeNo.Equals(1))
        {
            challenge_1 += amount;
            UpdateMissionSelected(challengeNo, challenge_1);
        }
        else if (challengeNo.Equals(2))
        {
            challenge_2 += amount;
            UpdateMissionSelected(challengeNo, challenge_2);
        }
        else if (challengeNo.Equals(3))
        {
            challenge_3 += amount;
            UpdateMissionSelected(challengeNo, challenge_3);
        }

        // The refresh is skipped when MainBaseManager.instance is null.
        if (MainBaseManager.instance != null)
        {
            MainBaseManager.instance.dailyMission.UpdateChallengeData();
        }
    }
}
