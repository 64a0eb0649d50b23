/*
 * Runs the mission-complete screen. CompletedMission banks the run's coins and fuel tanks and
 * reports achievements. Two seconds later ShowAlert quiets the music, fills in the totals, starts
 * the star animation and calls LevelUP. LevelUP counts challenges, advances the PlayerPrefs
 * "Mission" and the unlocked mission, and animates the coin count. The Next and Retry buttons then
 * spend fuel and load the scene chosen by "Mission", while the Home and shop buttons leave through
 * the Loading scene. Run results come from PlayAreaManager.instance.car and survivePanel, and
 * saved totals from ExistingDBScript.Instance, which this class changes and saves with
 * UpdateUserData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Soomla.Store;
using DG.Tweening;
using UnityEngine.Advertisements;

public class CompletePanel : MonoBehaviour {

	#region "Main Referances"

	[Header ("Texts")]
	public Text coinTxt;
	public Text goldTxt;
	public Text fuelTxt, missionNoTxt, currentScoreTxt, currentCoinText;

	[Header ("Star Referances")]
	public Image[] star_Line;
    public Sprite star_Line_Tex;
	public Animation[] stars, star_Line_Anim;

    [Header ("Animation Referances")]
    public Animation fuelAnim;
	public Text fuleAnimTxt;
	#endregion

	#region "MonoBehaviour Functions"

	/// <summary>
	/// Runs before LevelUP raises "Mission", so the label shows the mission being played.
	/// </summary>
	void Start ()
	{
		missionNoTxt.text = "Mission " + PlayerPrefs.GetInt ("Mission").ToString ();
	}

	#endregion

	#region "Custom Functions"

	/// <summary>
	/// The totals are added to the saved data here, 2 seconds before ShowAlert displays them, so
	/// the panel shows the new sums.
	/// </summary>
	public void CompletedMission ()
	{
		PlayAreaManager.instance.playMenu.StopCouroutinePower ();
		PlayAreaManager.instance.car.WinEmoji ();
		Invoke ("ShowAlert", 2f);
        if (Leaderboard.Instance != null)
        {
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_1, 0, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_2, 1, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_3, 2, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_4, 3, PlayAreaManager.instance.car.totalCoins);
            Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_9, 8, 1);

            // This holds only while no revive has been used, because
            // SurvivePanel.AfterRewardSurvive lowers totalSurvival on each revive.
            if (PlayAreaManager.instance.survivePanel.totalSurvival >= PlayAreaManager.instance.survivePanel.maxSurvival)
            {
                Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_5, 4, 1);
                Leaderboard.Instance.unlockAchievement(Leaderboard.Instance.TEST_Achivment_6);
            }
        }
        // This counts down toward the rate prompt. NextClick and RetryClick open the rate panel
        // when it equals 0 and RateClick is 0.
        PlayerPrefs.SetInt ("RateUs", PlayerPrefs.GetInt ("RateUs") - 1);
		ExistingDBScript.Instance.totalCoins += PlayAreaManager.instance.car.totalCoins;
		ExistingDBScript.Instance.totalFuelTanks += PlayAreaManager.instance.car.totalFuelTanks;
		ExistingDBScript.Instance.UpdateUserData ();
	}

	void ShowAlert ()
	{
		#region "Sounds"

		if (BGSound.Instance.Halloween_Sound.isPlaying) {
			BGSound.Instance.Halloween_Sound.volume = (0.5f * PlayerPrefs.GetFloat ("MusicVolume"));
		} else if (BGSound.Instance.Port_Sound.isPlaying) {
			BGSound.Instance.Port_Sound.volume = (0.5f * PlayerPrefs.GetFloat ("MusicVolume"));
		}

        PlayAreaManager.instance.solidController._engineSound.Stop ();

		#endregion

		#region "Sharing Section"


		coinTxt.text = ExistingDBScript.Instance.totalCoins.ToString ();
		goldTxt.text = ExistingDBScript.Instance.totalGold.ToString ();
		fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString ();
		PlayAreaManager.instance.launchers.gameObject.SetActive (false);

		// The argument is read before LevelUP below raises "Mission", so the stars are saved
		// against the mission just played, even though the star logic runs 0.4 s later.
		StartCoroutine ("starAnim", (PlayerPrefs.GetInt ("Mission")));

		MyExtension.Open (PlayAreaManager.instance.completePanel, "Open");

		#endregion

		LevelUP ();
	}

	/// <summary>
	/// The first star is always given. The second needs totalSurvival of at least 1, which with the
	/// default of 2 means at most one revive. The third needs no revive at all plus either an
	/// active booster or a mission without a countdown timer. Example: one revive leaves
	/// totalSurvival at 1 of 2, which gives 2 stars.
	/// </summary>
	IEnumerator starAnim (int levelNo)
	{
		yield return new WaitForSeconds (0.4f);
		int star = 0;
		stars [0].Play ();
		star_Line_Anim [0].Play ();
		star++;
		// Delays count from 0.4 s after ShowAlert: star sounds play at 1, 1.75 and 2.5 s, and line
		// sprites change at 1.75, 2.5 and 3.25 s.
		Invoke ("ChangeLineTexture_1", 1.75f);
		Invoke ("StarPlay", 1f);


		if (PlayAreaManager.instance.survivePanel.totalSurvival >= 1) {
			Invoke ("ChangeLineTexture_2", 2.5f);

			stars [1].Play ();
			star_Line_Anim [1].Play ();
			Invoke ("StarPlay", 1.75f);
			star++;
		}

		if ((PlayAreaManager.instance.car.booster.activeSelf && PlayAreaManager.instance.survivePanel.totalSurvival >= PlayAreaManager.instance.survivePanel.maxSurvival)
			|| (!PlayAreaManager.instance.playMenu.isTimer && PlayAreaManager.instance.survivePanel.totalSurvival >= PlayAreaManager.instance.survivePanel.maxSurvival)) {
			Invoke ("ChangeLineTexture_3", 3.25f);
            stars[2].Play();
            star_Line_Anim [2].Play ();
			Invoke ("StarPlay", 2.5f);
			star++;
		}

		string msg = ExistingDBScript.Instance.GetMissionInfo (1, levelNo);
        ExistingDBScript.Instance.ds.UpdateMissionStar(levelNo, msg, star);

        yield return new WaitForSeconds (0.5f);
		// The car's Rigidbody is made kinematic 0.5 s after the stars are stored, so physics no
		// longer moves it.
		PlayAreaManager.instance.playerCar.GetComponent<Rigidbody> ().isKinematic = true;
    }

	void StarPlay ()
	{
		BGSound.Instance.StarSound.Play ();
	}

	void ChangeLineTexture_1 ()
	{
		star_Line [0].sprite = star_Line_Tex;
	}

	void ChangeLineTexture_2 ()
	{
		star_Line [1].sprite = star_Line_Tex;
	}

	void ChangeLineTexture_3 ()
	{
		star_Line [2].sprite = star_Line_Tex;
	}

	void LevelUP ()
	{
		ExistingDBScript.Instance.Challenge_Count (3, PlayAreaManager.instance.car.totalCoins);
		ExistingDBScript.Instance.Challenge_Count (1, PlayAreaManager.instance.car.totalMagnets);
		ExistingDBScript.Instance.Challenge_Count (13, PlayAreaManager.instance.car.totalFuelTanks);
		ExistingDBScript.Instance.Challenge_Count (2, PlayAreaManager.instance.car.totalBoosters);
		ExistingDBScript.Instance.Challenge_Count (8, 1);

		PlayAreaManager.instance.blurEffect.enabled = false;
		GoogleMobileAdsDemoScript.Instance.ShowBanner ();
		GoogleMobileAdsDemoScript.Instance.LogEvent ("CompletedMission_" + PlayerPrefs.GetInt ("Mission").ToString (), "Clicked", "Completed", 1);

		// "Mission" is capped at 60; at 60 it is not raised, and RetryClick depends on that.
		if (PlayerPrefs.GetInt ("Mission") < 60) {
			PlayerPrefs.SetInt ("Mission", PlayerPrefs.GetInt ("Mission") + 1);
		}

		// Example: playing mission 5 with 5 unlocked, "Mission" is now 6 and unlocked becomes 6.
		// Replaying mission 5 with 10 unlocked, 10 is not below 6, so it stays 10.
		int unlockedMission = int.Parse (ExistingDBScript.Instance.GetCompletedMissions (2, 1));
		if (unlockedMission < 60 && (unlockedMission < PlayerPrefs.GetInt ("Mission"))) {
			unlockedMission = unlockedMission + 1;
		}

		// This gives one step per 100 coins collected, with a minimum of 1: 250 coins gives 2, and
		// 40 gives 0, which becomes 1.
		int coinPlus = (PlayAreaManager.instance.car.totalCoins / 100);
		if (coinPlus.Equals (0)) {
			coinPlus = 1;
		}
		StartCoroutine ("coinAnim", coinPlus);

		// Example: a score of 900 with 250 coins gives 900 × 2 = 1800.
		int scoreMulti = (PlayAreaManager.instance.car.score * coinPlus); 

		currentScoreTxt.text = scoreMulti.ToString ();
		ExistingDBScript.Instance.ds.UpdateMission (1, 1, unlockedMission);
		GoogleMobileAdsDemoScript.Instance.Show_I ();
	}

	/// <summary>
	/// The display rises by coinPlus on each 0.01 s wait and snaps to the exact total on the last
	/// step. With 250 coins and a step of 2 it shows 2, 4 … 250. With 0 coins the first step shows
	/// 1, which is then replaced by 0. Stopping by name works because LevelUP started this
	/// coroutine with the string overload.
	/// </summary>
	IEnumerator coinAnim (int coinPlus)
	{
		int shownCoins = 0;
		while (true) {
			yield return new WaitForSeconds (0.01f);
			shownCoins += coinPlus;
			currentCoinText.text = shownCoins.ToString ();
			if (shownCoins >= PlayAreaManager.instance.car.totalCoins) {
				currentCoinText.text = PlayAreaManager.instance.car.totalCoins.ToString ();
				StopCoroutine ("coinAnim");
			}
		}
	}

	public void NextClick ()
	{
		PlayAreaManager.instance.ClickSound ();
		// Repeat clicks are ignored during the 1 s wait before LoadScene, so fuel is charged once.
		if (IsInvoking ("LoadScene"))
			return;
		if (ExistingDBScript.Instance.totalFuelTanks >= 4) {
			// When the rate counter is at 0 and RateClick is 0, the rate panel opens instead. The
			// counter is reset to 3 and the method returns without charging fuel, so the next
			// click goes ahead.
			if (PlayerPrefs.GetInt ("RateUs").Equals (0)) {
				if (PlayerPrefs.GetInt ("RateClick").Equals (0)) {
					MyExtension.Open (PlayAreaManager.instance.rateUSPanel, "Open");
					PlayerPrefs.SetInt ("RateUs", 3);
					return;
				}
			}
			fuleAnimTxt.text = "-4";
			fuelAnim.Play ();
			ExistingDBScript.Instance.totalFuelTanks -= 4;
			ExistingDBScript.Instance.Challenge_Count (5, 4);
			ExistingDBScript.Instance.UpdateUserData ();
			fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString ();
			// "Mission" already points to the next mission, because LevelUP raised it.
			Invoke ("LoadScene", 1f);
        } else {
			PlayAreaManager.instance.messagePanel.OpenAlert ("You dont have enough FuelTanks to Play Next Mission !");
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

    /// <summary>
    /// Retry costs 3 fuel. LevelUP has already raised the mission, so it is lowered again here to
    /// reload the same mission. This is skipped when the mission played was 60, because LevelUP did
    /// not raise it.
    /// </summary>
    public void RetryClick ()
	{
		PlayAreaManager.instance.ClickSound ();
		if (IsInvoking ("LoadScene"))
			return;
		if (ExistingDBScript.Instance.totalFuelTanks >= 3) {
			if (PlayerPrefs.GetInt ("RateUs").Equals (0)) {
				if (PlayerPrefs.GetInt ("RateClick").Equals (0)) {
					MyExtension.Open (PlayAreaManager.instance.rateUSPanel, "Open");
					PlayerPrefs.SetInt ("RateUs", 3);
					return;
				}
			}

			fuleAnimTxt.text = "-3";
			fuelAnim.Play ();
			ExistingDBScript.Instance.totalFuelTanks -= 3;
			ExistingDBScript.Instance.Challenge_Count (5, 3);
			ExistingDBScript.Instance.UpdateUserData ();
			fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString ();

			// Example: after playing mission 12, LevelUP set 13; 13 > 12, so 12 reloads. After
			// playing mission 60 the value is still 60, so nothing changes.
			if (PlayerPrefs.GetInt ("Mission") > PlayAreaManager.instance.missionNo) {
				PlayerPrefs.SetInt ("Mission", PlayerPrefs.GetInt ("Mission") - 1);
			}

			Invoke ("LoadScene", 1f);
        } else {
			PlayAreaManager.instance.messagePanel.OpenAlert ("You dont have enough FuelTanks to Retry Mission !");
		}
	}

	/// <summary>
	/// Loads the play scene of the PlayerPrefs "Mission" value (Port past 30), which decides the mission.
	/// </summary>
	void LoadScene ()
	{
		SceneManager.LoadScene (PlayerPrefs.GetInt ("Mission") > 30 ? "Port" : "Halloween");
	}

	public void FuelPlusClick ()
	{
		PlayAreaManager.instance.ClickSound ();
        PlayerPrefs.SetInt("RateUs", 0);
        // Each shop button writes its own Shop value (3 here, 1 for coins, 2 for gold) along with
        // Scene_No before the Loading scene loads.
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
