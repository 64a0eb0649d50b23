/*
 * Keeps one ads and analytics object alive across scene loads; the first instance wins and later
 * copies destroy their own object. Awake starts billing and hooks scene loads, so the first
 * Main_Screen this instance sees opens the marketing poster. Banner and interstitial calls are
 * skipped once remove-ads is recorded, while rewarded videos pay out through OnRewarded according
 * to GetReward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ads and analytics singleton, kept across scenes. It also starts billing and shows the
/// marketing poster on the first main screen of a run. No ads show once remove-ads is bought.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public enum reward
    {
        gold,
        fuel,
        survive
    }

    private static GoogleMobileAdsDemoScript instance = null;

    public static GoogleMobileAdsDemoScript Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Which reward the next rewarded video pays.
    /// </summary>
    public reward GetReward;
    public string applinkURL;
    public string marketingAppName;
    public string storePageURL;
    public string developerPageURL;
    private bool posterShown;

    void Awake()
    {
        // A duplicate returns before subscribing, so only the kept instance handles scene loads.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        GameBillingManagerExample.init();
        // Paired with the unsubscribe in OnDestroy; removing a handler that was never added, as
        // for a duplicate, does nothing.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // posterShown belongs to this instance, so the poster opens once for the life of this
        // object.
        if (scene.name.Equals("Main_Screen") && !posterShown)
        {
            // Marketing gives the alertOpen count back when the poster closes.
            posterShown = true;
            MainBaseManager.alertOpen++;
            MainBaseManager.instance.marketing.bg.Play("Open");
        }
    }

    bool AdsRemoved()
    {
        // A missing key reads as 0, so ads stay on until a nonzero value is stored.
        return PlayerPrefs.GetInt("MadSurvivorRemoveAds") != 0;
    }

    public void ShowBanner()
    {
        if (!AdsRemoved())
        {
            AdNetwork.ShowBanner();
        }
    }

    public void HideBanner()
    {
        AdNetwork.HideBanner();
    }

    public void Show_I()
    {
        if (!AdsRemoved())
        {
            AdNetwork.ShowInterstitial();
        }
    }

    public void Show_R()
    {
        // Rewarded videos are not gated by remove-ads; the caller sets GetReward first.
        AdNetwork.ShowRewardedVideo(OnRewarded);
    }

    void OnRewarded()
    {
        // Gold and fuel pay through the main screen's reward panel, and anything else, survive
        // included, pays through the play area's survive panel.
        if (GetReward == reward.gold)
        {
            MainBaseManager.instance.rewardPanel.AfterVideoRewardGold();
        }
        else if (GetReward == reward.fuel)
        {
            MainBaseManager.instance.rewardPanel.AfterVideoRewardFuel();
        }
        else
        {
            PlayAreaManager.instance.survivePanel.AfterRewardSurvive();
        }
    }

    public void LogEvent(string category, string action, string label, float value)
    {
        Debug.Log("Analytics event: " + category + " " + action + " " + label + " " + value);
    }

    public void LogScreen(string screenName)
    {
        Debug.Log("Analytics screen: " + screenName);
    }

    public void RateUs()
    {
        Application.OpenURL(storePageURL);
    }

    public void MoreGames()
    {
        Application.OpenURL(developerPageURL);
    }
}
