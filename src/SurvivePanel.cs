/*
 * Shows the revive offer with a countdown. While countDown is set, each frame lowers the timer,
 * and at zero FailedPanel.FailedMission runs. Paying coins calls AfterRewardSurvive, which stops
 * the countdown, restarts rockets if needed, respawns the car, restores the scene's music and uses
 * up one totalSurvival. Survive_Video only requests a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Soomla.Store;

public class SurvivePanel : MonoBehaviour {

	#region "Main Referances"

	public Text timerTxt;
	public float timerCounter;
	public bool countDown;
	public int totalCoinSurvive = 50;
	public int totalSurvival = 2, maxSurvival = 2;
    #endregion

    #region "MonoBehaviour Functions"

    void OnEnable ()
	{
		countDown = true;
	}

	void Update ()
	{
		if (countDown) {
			// This runs on any frame the countdown clip is not playing, including the first frame
			// after enabling. It restarts the clip, stops both music tracks and stops the power-up
			// bar.
			if (!BGSound.Instance.CountDown_Timer.isPlaying) {
				BGSound.Instance.CountDown_Timer.Play ();
				BGSound.Instance.Stop_Halloween_Sound ();
				BGSound.Instance.Stop_Port_Sound ();
                PlayAreaManager.instance.playMenu.StopCouroutinePower ();	
			}
			timerCounter -= Time.deltaTime;
			timerTxt.text = ((int)timerCounter).ToString ();
			// countDown is cleared first so that FailedMission runs only once.
			if (timerCounter <= 0) {
				countDown = false;
				PlayAreaManager.instance.failedPanel.FailedMission ();
			}
		}
	}

	#endregion

	#region "Custom Functions"

	public void Survive_Coin ()
	{
		PlayAreaManager.instance.ClickSound ();
		if (ExistingDBScript.Instance.totalCoins >= totalCoinSurvive) {
			ExistingDBScript.Instance.totalCoins -= totalCoinSurvive;
			ExistingDBScript.Instance.UpdateUserData ();

			AfterRewardSurvive ();
			GoogleMobileAdsDemoScript.Instance.LogEvent ("Survive_Coin", "Clicked", "Survive", 1);
        } else {
			PlayAreaManager.instance.messagePanel.OpenAlert ("You dont have enough Coins to Continue !");
		}

    }
    
    public void Survive_Video()
    {
        PlayAreaManager.instance.ClickSound();
        if (Application.internetReachability.Equals(NetworkReachability.NotReachable))
        {
            PlayAreaManager.instance.messagePanel.OpenAlert("No Internet Connection !");
        }
        else
        {
            // Unlike Survive_Coin, this does not call AfterRewardSurvive; GetReward is set to
            // survive before Show_R.
            GoogleMobileAdsDemoScript.Instance.GetReward = GoogleMobileAdsDemoScript.reward.survive;
            GoogleMobileAdsDemoScript.Instance.Show_R();
            GoogleMobileAdsDemoScript.Instance.LogEvent("Survive_Reward", "Clicked", "Survive", 1);
        }
    }

	public void AfterRewardSurvive ()
	{
        
		countDown = false;
		// This readies the next countdown: 11 s shows as 10 on its first frame because of the int
		// cast.
		timerCounter = 11;
		// Fewer survivals cost stars in CompletePanel.starAnim. With maxSurvival 2, one revive
		// leaves 1 and loses the third star.
		totalSurvival--;

		if (!PlayAreaManager.instance.launchers.isRunning && PlayAreaManager.instance.launchers.gameObject.activeSelf) {
			PlayAreaManager.instance.launchers.StartCoroutine ("GenerateRockets");
		}
        
		MyExtension.Close (PlayAreaManager.instance.survivePanel, "Close", false);
        PlayAreaManager.instance.car.Respawn();
        ExistingDBScript.Instance.Challenge_Count (4, 1);

        BGSound.Instance.CountDown_Timer.Stop ();
		if (SceneManager.GetActiveScene ().name.Equals ("Halloween")) {
			if (BGSound.Instance != null) {
				BGSound.Instance.Play_Halloween_Sound ();
			}
		} 
        else if (SceneManager.GetActiveScene().name.Equals("Port"))
        {
            if (BGSound.Instance != null)
            {
                BGSound.Instance.Play_Port_Sound();
            }
        }
    }

	#endregion
}
