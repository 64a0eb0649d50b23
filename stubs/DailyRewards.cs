// Stand-in for the Daily Rewards package: a singleton that keeps the daily reset timer
// (eventTime = time left to the next reset, at local midnight).
using System;
using UnityEngine;

public class DailyRewardsCore<T> : MonoBehaviour where T : DailyRewardsCore<T>
{
    public static T instance;
    public bool isInitialized;
    public TimeSpan eventTime;

    void Awake() { instance = (T)this; }

    void Update()
    {
        eventTime = DateTime.Today.AddDays(1) - DateTime.Now;
        isInitialized = true;
    }
}

public class DailyRewards : DailyRewardsCore<DailyRewards> { }
