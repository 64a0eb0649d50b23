/*
 * Runs the home-base header. Start fills the coin, gold, fuel and name texts from
 * ExistingDBScript, then shows either the sign-in button or the user info, based on social
 * authentication and a PlayerPrefs flag. Taps on world objects, matched by the name of the object
 * hit, and header buttons lead to the garage scene, mission selection, the store tabs, settings
 * and the friends panel. These paths share the static MainBaseManager.alertOpen counter: world
 * taps are ignored unless it is zero, so each increment made when a panel opens needs a matching
 * decrement when it closes. SetCoin, SetGold and SetFuel add a delta to the ExistingDBScript
 * totals, refresh the text and save.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.OurUtils;
using UnityEngine.SceneManagement;

public class HeaderPanel : MonoBehaviour
{
    [Header("Texts")]
    public Text titleTxt;
    public Text coinTxt;
    public Text goldTxt;
    public Text fuelTxt;
    public Text userNameTxt;

    public Animation fuelAnim;
    public GameObject removeAdsObj;
    public GameObject achievementObj;
    public GameObject leaderboardObj;
    public GameObject settingObj;
    public GameObject backShopObj;
    public GameObject backMissionObj;
    public GameObject googleSignObj;
    public GameObject userInfoObj;

    public Image userProfilePic;
    public RectTransform checkPivot;

    void Start()
    {
        // These texts are read from ExistingDBScript only once here. Later values come from the
        // Set* methods, the sign-in path or direct writes to these fields, not from reloading.
        coinTxt.text = ExistingDBScript.Instance.GetUserInfo(2);
        goldTxt.text = ExistingDBScript.Instance.GetUserInfo(3);
        fuelTxt.text = ExistingDBScript.Instance.GetUserInfo(4);
        userNameTxt.text = ExistingDBScript.Instance.GetUserInfo(1);
        // CheckGoogleLogin checks isGoogleLogin itself, so this nesting gives the same result as
        // CheckGoogleLogin(Social.localUser.authenticated). User info needs both an authenticated
        // user and the flag equal to 1.
        if (Social.localUser.authenticated)
        {
            if(PlayerPrefs.GetInt("isGoogleLogin").Equals(1))
            {
                CheckGoogleLogin(true);
            }
            else
            {
                CheckGoogleLogin(false);
            }
        }
        else
        {
            CheckGoogleLogin(false);
        }

        // PlayerPrefs.GetInt returns 0 for a key that was never set, so on a fresh install the
        // remove-ads button shows.
        if(PlayerPrefs.GetInt("MadSurvivorRemoveAds")==0)
        {
            removeAdsObj.SetActive(true);
        }
        else
        { 
            removeAdsObj.SetActive(false);
        }

        
    }
    void Update()
    {
        // The exit panel counts as closed while its first child's y scale is under 0.5, which
        // keeps Escape from opening it again while it is open. A held Escape counts once.
        if (MainBaseManager.instance.exitPanel.transform.GetChild(0).transform.localScale.y < 0.5f)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                MainBaseManager.alertOpen++;
                MainBaseManager.instance.exitPanel.GetRandomTextures();
                MainBaseManager.instance.exitPanel.Open("Open",true);
            }
        }
        // Each of these blocks casts its own ray from the main camera through the pointer and
        // compares the hit object's name exactly. Renaming a scene object silently disables its
        // tap.
        if (Input.GetMouseButtonDown(0)&& MainBaseManager.alertOpen == 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Equals("Garage_Building"))
                {
                    MainBaseManager.instance.ClickSound();
                    // The destination is left in Scene_No before the Loading scene is loaded.
                    PlayerPrefs.SetString("Scene_No", "Garage");
                    SceneManager.LoadScene("Loading");
                }
            }
        }
        if (Input.GetMouseButtonDown(0) && MainBaseManager.alertOpen == 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Equals("Map"))
                {
                    MainBaseManager.instance.ClickSound();
                    // SelectMission eases its panel pivot toward this value every frame, and
                    // Next/Previous step it by 1. Resetting it to 0.5, the field's default,
                    // returns the list to its starting page.
                    MainBaseManager.instance.selectMission.mainPanelPivot = 0.5f;
                    MainBaseManager.instance.selectMission.Open("Open",true);
                    MainBaseManager.instance.headerPanel.settingObj.SetActive(false);
                    MainBaseManager.instance.headerPanel.backMissionObj.SetActive(true);
                    // This count is released by MissionBackClick, or handed over to the store by
                    // the Show*Alert methods.
                    MainBaseManager.alertOpen++;
                    // The header stays closed while mission selection is shown; MissionBackClick
                    // reopens it.
                    this.Close("Close",true);
                    titleTxt.text = "Select Mission";
                }
            }
        }
        if (Input.GetMouseButtonDown(0) && MainBaseManager.alertOpen == 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Equals("Shop"))
                {
                    // A tap on the Shop object takes the same path as the header gold button,
                    // including its click sound.
                    GoldPlusClick();
                }
            }
        }
        if(Input.GetMouseButtonDown(0)&& MainBaseManager.alertOpen == 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Equals("Billboard"))
                {
                    // The Billboard tap takes no alertOpen count, so later world taps stay live.
                    MainBaseManager.instance.OpenMoreGameURL();
                }
            }
        }
    }
    /// <summary>
    /// User info appears only when islogin is true and isGoogleLogin is 1; any other combination
    /// shows the sign-in button. When shown, the social user name is copied into ExistingDBScript
    /// and saved, and the avatar is loaded asynchronously.
    /// </summary>
    public void CheckGoogleLogin(bool islogin)
    {
        if (islogin)
        {
            if (PlayerPrefs.GetInt("isGoogleLogin").Equals(1))
            {
                googleSignObj.SetActive(false);
                userInfoObj.SetActive(true);
                userNameTxt.text = Social.localUser.userName;
                // The coroutine is started by its name as a string, so renaming WaitForProfilePic
                // breaks this call without a compile error.
                StartCoroutine("WaitForProfilePic");
                ExistingDBScript.Instance.userName = Social.localUser.userName;
                ExistingDBScript.Instance.UpdateUserData();
            }
            else
            {
                googleSignObj.SetActive(true);
                userInfoObj.SetActive(false);
            }
        }
        else
        {
            googleSignObj.SetActive(true);
            userInfoObj.SetActive(false);
        }
    }
    /// <summary>
    /// Checks once per frame until the social user image is non-null, then wraps the whole texture
    /// in a sprite for userProfilePic.
    /// </summary>
    IEnumerator WaitForProfilePic()
    {
        while (Social.localUser.image == null)
        {
            yield return null;
        }
        Texture2D icon = Social.localUser.image;
        // The rect covers the full texture, for example Rect(0, 0, 96, 96) for a 96x96 icon, and
        // the (0.5, 0.5) pivot centres it.
        Sprite logo = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f));
        userProfilePic.sprite = logo;
        StopCoroutine("WaitForProfilePic");
    }
    public void AchievementsClick()
    {
        MainBaseManager.instance.ClickSound();
        Leaderboard.Instance.ShowAchievements();
    }

    public void LeaderboardClick()
    {
        MainBaseManager.instance.ClickSound();
        Leaderboard.Instance.showLeaderBoardsUI();
    }

    /// <summary>
    /// Opens settings and takes one alertOpen count, which SettingPanel.SettingBackClick releases.
    /// Then it closes the first of these panels that is open: friends, reward, daily mission, daily
    /// bonus. If none is open, it closes the header.
    /// </summary>
    public void SettingClick()
    {
        MainBaseManager.alertOpen++;
        MainBaseManager.instance.ClickSound();
        MainBaseManager.instance.settingPanel.Open("Open",true);
        // A panel counts as open when its first child's y scale is above 0.5. The daily mission
        // panel is the exception: it is judged by its first child's pivot y.
        if (MainBaseManager.instance.fBFriendsPanel.transform.GetChild(0).transform.localScale.y > 0.5f)
        {
            MainBaseManager.instance.fBFriendsPanel.Close("Close",true);
        }
        else if(MainBaseManager.instance.rewardPanel.transform.GetChild(0).transform.localScale.y > 0.5f)
        {
            MainBaseManager.instance.rewardPanel.Close("Close", true);
        }
        else if (MainBaseManager.instance.dailyMission.transform.GetChild(0).GetComponent<RectTransform>().pivot.y>0.5f)
        {
            MainBaseManager.instance.dailyMission.Close("Close",true);
        }
        else if (MainBaseManager.instance.dailyBonus.transform.GetChild(0).transform.localScale.y > 0.5f)
        {
            MainBaseManager.instance.dailyBonus.Close("Close",true);
        }
        else
        {
            MainBaseManager.instance.headerPanel.Close("Close",true);
        }
    }

    /// <summary>
    /// Undoes what the Show*Alert methods set: it releases the store's alertOpen count and restores
    /// the header buttons, the title and the banner.
    /// </summary>
    public void ShopBackClick()
    {
        MainBaseManager.alertOpen--;
        MainBaseManager.instance.ClickSound();
        MainBaseManager.instance.shopPanel.Close("Open",false);
        // The remove-ads button returns only while its PlayerPrefs key still reads 0, the same
        // rule as in Start.
        if (PlayerPrefs.GetInt("MadSurvivorRemoveAds") == 0)
        {
            removeAdsObj.SetActive(true);
        }
        else
        {
            removeAdsObj.SetActive(false);
        }
        achievementObj.SetActive(true);
        leaderboardObj.SetActive(true);
        settingObj.SetActive(true);
        backShopObj.SetActive(false);
        titleTxt.text = "Home Base";
        // This pairs with the HideBanner call in each Show*Alert method.
        GoogleMobileAdsDemoScript.Instance.ShowBanner();
    }

    /// <summary>
    /// Reverses the Map tap: it releases that alertOpen count, closes mission selection, reopens
    /// the header, and shows the banner and Show_I.
    /// </summary>
    public void MissionBackClick()
    {
        MainBaseManager.alertOpen--;
        MainBaseManager.instance.ClickSound();
        MainBaseManager.instance.selectMission.Close("Close",true);
        this.Open("Open", true);
        settingObj.SetActive(true);
        backMissionObj.SetActive(false);
        titleTxt.text = "Home Base";
        GoogleMobileAdsDemoScript.Instance.ShowBanner();
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

    public void CoinPlusClick()
    {
        MainBaseManager.instance.ClickSound();
        this.ShowCoinAlert();
    }
    /// <summary>
    /// The three Show*Alert methods differ only in which store tab they select. A store already open
    /// (its back button shown) keeps the one alertOpen count it holds.
    /// </summary>
    public void ShowCoinAlert()
    {
        if (!backShopObj.activeSelf)
            MainBaseManager.alertOpen++;
        MainBaseManager.instance.shopPanel.coinClick();
        removeAdsObj.SetActive(false);
        settingObj.SetActive(false);
        backShopObj.SetActive(true);
        achievementObj.SetActive(false);
        leaderboardObj.SetActive(false);
        titleTxt.text = "Store";
        GoogleMobileAdsDemoScript.Instance.HideBanner();
        // An offsetMin.y below 1000 is taken to mean mission selection is on screen. Its count is
        // then released, so the store inherits it. Example: alertOpen is 1 with missions open; the
        // increment above makes it 2, this line makes it 1, and ShopBackClick later brings it to
        // 0.
        if (MainBaseManager.instance.selectMission.transform.GetComponent<RectTransform>().offsetMin.y < 1000)
        {
            MainBaseManager.alertOpen--;
            MainBaseManager.instance.selectMission.Close("Close",true);
            backShopObj.SetActive(true);
            backMissionObj.SetActive(false);
            // The store opens 0.75 s after mission selection starts closing, instead of at the
            // same moment.
            this.Invoke("OpenShopPanel", 0.75f);
        }
        else
        {
            MainBaseManager.instance.shopPanel.Open("Open",false);
        }
    }
    /// <summary>
    /// This is the Invoke target of the three Show*Alert methods; it is called by its name as a
    /// string.
    /// </summary>
    void OpenShopPanel()
    {
        MainBaseManager.instance.shopPanel.Open("Open",false);
    }
    public void GoldPlusClick()
    {
        MainBaseManager.instance.ClickSound();
        this.ShowGoldAlert();
    }

    public void ShowGoldAlert()
    {
        if (!backShopObj.activeSelf)
            MainBaseManager.alertOpen++;
        MainBaseManager.instance.shopPanel.goldClick();
        removeAdsObj.SetActive(false);
        settingObj.SetActive(false);
        backShopObj.SetActive(true);
        achievementObj.SetActive(false);
        leaderboardObj.SetActive(false);
        titleTxt.text = "Store";
        GoogleMobileAdsDemoScript.Instance.HideBanner();
        // Same hand-over of the mission count as in ShowCoinAlert.
        if (MainBaseManager.instance.selectMission.transform.GetComponent<RectTransform>().offsetMin.y < 1000)
        {
            MainBaseManager.alertOpen--;
            MainBaseManager.instance.selectMission.Close("Close", true);
            backShopObj.SetActive(true);
            backMissionObj.SetActive(false);
            this.Invoke("OpenShopPanel", 0.75f);
        }
        else
        {
            MainBaseManager.instance.shopPanel.Open("Open", false);
        }
    }
    public void FuelPlusClick()
    {
        MainBaseManager.instance.ClickSound();
        this.ShowFuelAlert();
    }
    public void ShowFuelAlert()
    {
        if (!backShopObj.activeSelf)
            MainBaseManager.alertOpen++;
        MainBaseManager.instance.shopPanel.fuelTanksClick();
        removeAdsObj.SetActive(false);
        achievementObj.SetActive(false);
        leaderboardObj.SetActive(false);
        settingObj.SetActive(false);
        backShopObj.SetActive(true);
        titleTxt.text = "Store";
        GoogleMobileAdsDemoScript.Instance.HideBanner();
        // Same hand-over of the mission count as in ShowCoinAlert.
        if (MainBaseManager.instance.selectMission.transform.GetComponent<RectTransform>().offsetMin.y < 1000)
        {
            MainBaseManager.alertOpen--;
            MainBaseManager.instance.selectMission.Close("Close", true);
            backShopObj.SetActive(true);
            backMissionObj.SetActive(false);
            this.Invoke("OpenShopPanel", 0.75f);
        }
        else
        {
            MainBaseManager.instance.shopPanel.Open("Open", false);
        }
    }
    /// <summary>
    /// The flag is set before the checks, so if the user is already authenticated, both this header
    /// and the settings panel switch to user info at once. If not, the flag stays 1 and user info
    /// appears the next time Start finds the user authenticated.
    /// </summary>
    public void Googlelogin()
    {
        MainBaseManager.instance.ClickSound();
        PlayerPrefs.SetInt("isGoogleLogin",1);
        CheckGoogleLogin(Social.localUser.authenticated);
        MainBaseManager.instance.settingPanel.CheckGoogleLogin(Social.localUser.authenticated);
        GoogleMobileAdsDemoScript.Instance.LogEvent("GoogleLogin", "Clicked", "Login",1);
    }
    /// <summary>
    /// Takes an alertOpen count and hides the header while the friends panel is shown. SettingClick
    /// closes this panel again when its child scale marks it as open.
    /// </summary>
    public void FBFriendsClick()
    {
        MainBaseManager.alertOpen++;
        MainBaseManager.instance.ClickSound();
        MainBaseManager.instance.headerPanel.Close("Close",true);
        MainBaseManager.instance.fBFriendsPanel.Open("Open",true);
    }
    public void RemoveAdsClick()
    {
        MainBaseManager.instance.ClickSound();
        GameBillingManagerExample.purchase("com.maddrift.removeads");
    }
    /// <summary>
    /// Adds the delta to the stored total, where a negative value subtracts, then updates the text
    /// and saves. Example: 100 coins and SetCoin(25) shows 125.
    /// </summary>
    public void SetCoin(int coins)
    {
        ExistingDBScript.Instance.totalCoins += coins;
        coinTxt.text = ExistingDBScript.Instance.totalCoins.ToString();
        ExistingDBScript.Instance.UpdateUserData();
    }
    /// <summary>
    /// The Get* methods read the ExistingDBScript totals, not the header texts.
    /// </summary>
    public int GetCoin()
    {
        return ExistingDBScript.Instance.totalCoins;
    }
    /// <summary>
    /// Same add, display and save pattern as SetCoin, applied to gold.
    /// </summary>
    public void SetGold(int golds)
    {
        ExistingDBScript.Instance.totalGold += golds;
        goldTxt.text = ExistingDBScript.Instance.totalGold.ToString();
        ExistingDBScript.Instance.UpdateUserData();
    }
    public int GetGold()
    {
        return ExistingDBScript.Instance.totalGold;
    }
    /// <summary>
    /// Same pattern for fuel tanks. SelectMission.StartMission also changes this total and fuelTxt
    /// directly.
    /// </summary>
    public void SetFuel(int fueltanks)
    {
        ExistingDBScript.Instance.totalFuelTanks += fueltanks;
        fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString();
        ExistingDBScript.Instance.UpdateUserData();
    }
    public int GetFuelTanks()
    {
        return ExistingDBScript.Instance.totalFuelTanks;
    }
}
