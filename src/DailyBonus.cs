using System;
using UnityEngine;

/// <summary>
/// Daily bonus panel of the main screen. It starts the daily challenges: a new set once the daily
/// reset has passed (or when none was chosen yet), else the stored set.
/// </summary>
public class DailyBonus : MonoBehaviour
{
    void Start()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("ChallengeDay") != today)
        {
            MainBaseManager.instance.dailyMission.RandomMission();
            PlayerPrefs.SetString("ChallengeDay", today);
        }
        else
        {
            MainBaseManager.instance.dailyMission.GetMission();
        }
    }
}
