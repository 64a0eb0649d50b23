/*
 * Runs the mission-failed screen. SurvivePanel calls FailedMission when its countdown runs out.
 * FailedMission stops play, banks the run's coins and fuel tanks, shows the totals and swaps the
 * survive panel for this one. It then freezes the car a second later and reports challenges,
 * analytics and achievements. Restart replays the same mission for 3 fuel tanks, and NextMission
 * skips to the next one for 100 coins. Both paid buttons delay LoadScene by 1 s and ignore clicks
 * while it is pending. The Home and shop buttons leave through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Soomla.Store;
using UnityEngine.Advertisements;
using DG.Tweening;
using EasyMobile;

public class FailedPanel : MonoBehaviour
{
	#region "Main Referances"

	[Header ("Texts")]
	public Text coinTxt;
	public Text goldTxt;
	public Text fuelTxt, missionTxt, missionNoTxt, coinCollectTxt;

	[Header ("Animation Referances")]
	public Animation fuelAnim;
	public Animation coinAnim;
	#endregion

	#region "MonoBehaviour Functions"

	void Start ()
	{
		missionNoTxt.text = "Mission " + PlayerPrefs.GetInt ("Mission").ToString ();
	}

	#endregion

	#region "Custom Functions"

	public void FailedMission ()
	{
		// Clearing gamestart stops PlayMenuPanel.Update from running the mission timer behind this
		// panel.
		PlayAreaManager.gamestart = false;

		PlayAreaManager.instance.solidController._engineSound.Stop ();

		ExistingDBScript.Instance.totalCoins += PlayAreaManager.instance.car.totalCoins;
		ExistingDBScript.Instance.totalFuelTanks += PlayAreaManager.instance.car.totalFuelTanks;
		ExistingDBScript.Instance.UpdateUserData ();

		coinTxt.text = ExistingDBScript.Instance.totalCoins.ToString ();
		goldTxt.text = ExistingDBScript.Instance.totalGold.ToString();
		fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString ();
		StopAllCoroutines ();

		coinCollectTxt.text = PlayAreaManager.instance.car.totalCoins.ToString ();
		PlayAreaManager.instance.launchers.gameObject.SetActive (false);


		MyExtension.Close (PlayAreaManager.instance.survivePanel, "Close", false);
		MyExtension.Open (PlayAreaManager.instance.failedPanel, "Open");

		// The Rigidbody stays under physics for 1 s before FreezePlayer makes it kinematic.
		Invoke ("FreezePlayer", 1f);

		ExistingDBScript.Instance.Challenge_Count (3, PlayAreaManager.instance.car.totalCoins);
		ExistingDBScript.Instance.Challenge_Count (1, PlayAreaManager.instance.car.totalMagnets);
		ExistingDBScript.Instance.Challenge_Count (13, PlayAreaManager.instance.car.totalFuelTanks);
		ExistingDBScript.Instance.Challenge_Count (2, PlayAreaManager.instance.car.totalBoosters); 

		GoogleMobileAdsDemoScript.Instance.LogEvent ("FailedMission_" + PlayerPrefs.GetInt ("Mission").ToString (), "Clicked", "Failed", 1);
		GoogleMobileAdsDemoScript.Instance.Show_I ();
        if (Leaderboard.Instance != null)
        {
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_1, 1, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_2, 2, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_3, 3, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_4, 4, PlayAreaManager.instance.car.totalCoins);
        }
    }

    void FreezePlayer ()
	{
		PlayAreaManager.instance.playerCar.GetComponent<Rigidbody> ().isKinematic = true;
	}

	/// <summary>
	/// This costs 3 fuel tanks. "Mission" is not changed on failure, so LoadScene reloads the same
	/// mission.
	/// </summary>
	public void Restart ()
	{
		if (IsInvoking ("LoadScene"))
			return;
		if (ExistingDBScript.Instance.totalFuelTanks >= 3) {
			fuelAnim.Play ();
			ExistingDBScript.Instance.totalFuelTanks -= 3;
			ExistingDBScript.Instance.Challenge_Count (5, 3);
			ExistingDBScript.Instance.UpdateUserData ();
			fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString ();
			PlayAreaManager.instance.ClickSound ();
			Invoke ("LoadScene", 1f);
        } else {
			PlayAreaManager.instance.messagePanel.OpenAlert ("You dont have enough FuelTanks to Retry Mission !");
		}
	}

	/// <summary>
	/// The failed mission is skipped for 100 coins. "Mission" (capped at 60) and the unlocked
	/// mission advance the same way as in CompletePanel.LevelUP. Example: failing mission 8 with 8
	/// unlocked saves 9 as unlocked and loads mission 9.
	/// </summary>
	public void NextMission ()
	{
		if (IsInvoking ("LoadScene"))
			return;
        if (ExistingDBScript.Instance.totalCoins >= 100)
        {
            coinAnim.Play();
            if (PlayerPrefs.GetInt("Mission") < 60)
            {
                PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);
            }

            int unlockedMission = int.Parse(ExistingDBScript.Instance.GetCompletedMissions(2, 1));
            if (unlockedMission < 60 && (unlockedMission < PlayerPrefs.GetInt("Mission")))
            {
                unlockedMission += 1;
            }
            ExistingDBScript.Instance.ds.UpdateMission(1, 1, unlockedMission);

            ExistingDBScript.Instance.totalCoins -= 100;
            ExistingDBScript.Instance.UpdateUserData();
            coinTxt.text = ExistingDBScript.Instance.totalCoins.ToString();
            PlayAreaManager.instance.ClickSound();

            GoogleMobileAdsDemoScript.Instance.LogEvent("NextMission_" + PlayerPrefs.GetInt("Mission").ToString(), "Clicked", "Failed", 1);

            Invoke("LoadScene", 1f);
        }
        else
        {
            PlayAreaManager.instance.messagePanel.OpenAlert("You dont have enough Coins to Skip Mission !");
        }
    }

    public void HomeClick ()
	{
		PlayAreaManager.instance.ClickSound ();
        PlayerPrefs.SetInt("RateUs", 0);
        PlayerPrefs.SetString("Scene_No", "Main_Screen");
        SceneManager.LoadScene ("Loading");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

	void LoadScene ()
	{
		// Missions above 30 use the Port scene and the rest use Halloween: mission 31 loads Port,
		// and mission 30 loads Halloween.
		SceneManager.LoadScene (PlayerPrefs.GetInt ("Mission") > 30 ? "Port" : "Halloween");
	}

	public void FuelPlusClick ()
	{
		PlayAreaManager.instance.ClickSound ();
        PlayerPrefs.SetInt("RateUs", 0);
        // Shop values are 3 for fuel, 1 for coins and 2 for gold. Each is written with Scene_No
        // before the Loading scene loads.
        PlayerPrefs.SetInt("Shop", 3);
        PlayerPrefs.SetString("Scene_No", "Main_Screen");
        SceneManager.LoadScene ("Loading");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

    public void CoinPlusClick ()
	{
		PlayAreaManager.instance.ClickSound ();
        PlayerPrefs.SetInt("RateUs", 0);
        PlayerPrefs.SetInt("Shop", 1);
        PlayerPrefs.SetString("Scene_No", "Main_Screen");
        SceneManager.LoadScene ("Loading");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

    public void GoldPlusClick ()
	{
		PlayAreaManager.instance.ClickSound ();
        PlayerPrefs.SetInt("RateUs", 0);
        PlayerPrefs.SetInt("Shop", 2);
        PlayerPrefs.SetString("Scene_No", "Main_Screen");
        SceneManager.LoadScene ("Loading");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

	#endregion

}
