/*
 * Drives the main menu scene. On load it opens a shop alert requested through the Shop preference,
 * or else shows the banner ad after a second; it offers the rating panel once and cycles the
 * more-games poster. Other scripts reach it through the static instance, and alertOpen counts open
 * alerts and is reset on every load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainBaseManager : MonoBehaviour
{



    public static int alertOpen = 0;
    public static MainBaseManager instance = null;

    [Header("Panels")]
    public HeaderPanel headerPanel;
    public ShopPanel shopPanel;
    public RewardPanel rewardPanel;
    public DailyBonus dailyBonus;
    public DailyMission dailyMission;
    public SettingPanel settingPanel;
    public FBFriendsPanel fBFriendsPanel;
    public ExitPanel exitPanel;
    public UtilityMessagePanel messagePanel;
    public GoldPanel goldPanel;
    public FreeCoins freeCoins;
    public Marketing marketing;
    public SelectMission selectMission;
    public RateUS rateUS;

    public Material posterMaterial;

    public Texture[] posterTexture;
    public string[] moreGamesLink;


    private int posterIndex = -1;



    void Awake()
    {
        instance = this;
        alertOpen = 0;
       

        // Shop values 1, 2 and 3 pick the coin, gold or fuel alert and are reset to 0, so the
        // alert shows only on this load. Any other value schedules ShowAds through Invoke after
        // one second.
        if (PlayerPrefs.GetInt("Shop").Equals(1))
        {
            headerPanel.ShowCoinAlert();
            PlayerPrefs.SetInt("Shop", 0);
            GoogleMobileAdsDemoScript.Instance.HideBanner();
        }
        else if (PlayerPrefs.GetInt("Shop").Equals(2))
        {
            headerPanel.ShowGoldAlert();
            PlayerPrefs.SetInt("Shop", 0);
            GoogleMobileAdsDemoScript.Instance.HideBanner();
        }
        else if (PlayerPrefs.GetInt("Shop").Equals(3))
        {
            headerPanel.ShowFuelAlert();
            PlayerPrefs.SetInt("Shop", 0);
            GoogleMobileAdsDemoScript.Instance.HideBanner();
        }
        else
            Invoke("ShowAds", 1f);

        StartCoroutine("MoreGames");
    }


    IEnumerator MoreGames()
    {
        while (true)
        {
            // posterIndex starts at -1, so the first pass shows texture 0. With three textures it
            // then runs 1, 2, 0, changing every two seconds.
            posterIndex = posterIndex + 1;
           
            
            if (posterIndex >= posterTexture.Length)
                posterIndex = 0;

            posterMaterial.mainTexture = posterTexture[posterIndex];
            yield return new WaitForSeconds(2);
        }
       
    }

    private void Start()
    {
        BGSound.Instance.Play_BG_Sound();
        if (PlayerPrefs.GetInt("RateUs").Equals(0))
        {
            if (PlayerPrefs.GetInt("RateClick").Equals(0))
            {
                rateUS.Open("Open", true);
                alertOpen++;
            }
            // Any nonzero RateUs value skips this block, so the rating panel is offered at most
            // once, and only while RateClick is still 0.
            PlayerPrefs.SetInt("RateUs", 3);
        }

    }

    private void ShowAds()
    {
        GoogleMobileAdsDemoScript.Instance.ShowBanner();
    }

    public void ClickSound()
    {
        BGSound.Instance.BT_Sound_Effect();
    }

    public void OpenMoreGameURL()
    {
        // moreGamesLink and posterTexture are parallel arrays indexed by the poster currently
        // shown.
        Application.OpenURL(moreGamesLink[posterIndex]);
        GoogleMobileAdsDemoScript.Instance.LogEvent(posterTexture[posterIndex].name, "OpenLink", "Clicked", 1);
    }
   
   
}
