/*
 * Opens the rewarded-video panel when the world object named Reward is tapped with no alert open,
 * and grants rewards after a video. The gold and fuel buttons show an alert when there is no
 * internet connection. Otherwise they set GoogleMobileAdsDemoScript.GetReward to the reward kind
 * before calling Show_R. CloseReward reverses the opening path by releasing the alertOpen count
 * and restoring the header.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardPanel : MonoBehaviour
{
    public Animation watchVideoCamera;
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && MainBaseManager.alertOpen == 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Equals("Reward"))
                {
                    // This count is released by CloseReward.
                    MainBaseManager.alertOpen++;
                    watchVideoCamera.Play("Open");
                    MainBaseManager.instance.ClickSound();
                    MainBaseManager.instance.headerPanel.Close("Close",true);
                    MainBaseManager.instance.rewardPanel.Open("Open",true);
                }
            }
        }
    }
    public void GoldVideoClick()
    {
        MainBaseManager.instance.ClickSound();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Without connectivity no ad is requested and GetReward is left unchanged.
            MainBaseManager.instance.messagePanel.OpenAlert("No Internet Connection !");
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.GetReward = GoogleMobileAdsDemoScript.reward.gold;
            GoogleMobileAdsDemoScript.Instance.Show_R();
        }
    }

    public void AfterVideoRewardGold()
    {
        // The amount in the message and the value passed to SetGold are separate literals, so they
        // must be kept in step. SetGold also refreshes the header and saves.
        MainBaseManager.instance.messagePanel.OpenAlert("Congrats ! \n You have Successfully Earned +2 Gold !");
        MainBaseManager.instance.headerPanel.SetGold(2);
        ExistingDBScript.Instance.Challenge_Count(4, 1);
        GoogleMobileAdsDemoScript.Instance.LogEvent("VideoRewardGold","Clicked","UnityAds", 1);
    }
    public void AfterVideoRewardFuel()
    {
        // As with gold, the +5 in the text must match SetFuel(5).
        MainBaseManager.instance.messagePanel.OpenAlert("Congrats ! \n You have Successfully Earned +5 FuelTanks !");
        MainBaseManager.instance.headerPanel.SetFuel(5);
        ExistingDBScript.Instance.Challenge_Count(4, 1);
        GoogleMobileAdsDemoScript.Instance.LogEvent("VideoRewardFuel", "Clicked", "UnityAds", 1);
    }
    public void FuelVideoClick()
    {
        MainBaseManager.instance.ClickSound();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MainBaseManager.instance.messagePanel.OpenAlert("No Internet Connection !");
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.GetReward = GoogleMobileAdsDemoScript.reward.fuel;
            GoogleMobileAdsDemoScript.Instance.Show_R();
        }
    }
    public void CloseReward()
    {
        MainBaseManager.alertOpen--;
        MainBaseManager.instance.ClickSound();
        MainBaseManager.instance.headerPanel.Open("Open", true);
        MainBaseManager.instance.rewardPanel.Close("Close",true);
        watchVideoCamera.Play("Close");
    }
}
