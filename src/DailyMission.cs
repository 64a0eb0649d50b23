/*
 * Drives a three-slot daily challenge panel backed by ExistingDBScript. RandomMission draws three
 * challenge IDs from the shared challengeID pool, fills each slot's UI, picks a coin or fuel
 * reward by a coin flip, stores each slot with InsertMission and saves the drawn IDs in
 * PlayerPrefs. GetMission instead reloads the three stored slots and copies their progress into
 * challenge_1 to challenge_3. UpdateChallengeData refreshes progress and claim buttons from the
 * same stored rows. ClaimChallenge marks a slot claimed, pays its reward and switches its image.
 * UI arrays are indexed 0 to 2 while stored rows are numbered 1 to 3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyMission : MonoBehaviour {
	[Header ("Challengestxt")]
	public Text[] challengeTxt;
	/// <summary>
	/// The per-slot UI arrays here are read at indices 0 to 2, so each needs at least three
	/// elements.
	/// </summary>
	public Text[] priceTxt;
	public Text[] completedTxt;
	public Text challengeTimerTxt;
	public Button[] claimButton;
	public RawImage[] claimImage;
	/// <summary>
	/// Index 0 is the unclaimed image and index 1 the claimed one; ClaimChallenge compares against
	/// index 1 to ignore repeat claims.
	/// </summary>
	public Texture[] claimTexture;
	public GameObject[] priceGold;
	public GameObject[] priceFuelTank;
	/// <summary>
	/// Target count per slot, read back from the stored rows and used as the right side of the
	/// progress text.
	/// </summary>
	public int[] targetMissionValue;
	public GameObject particleYellow,particleRed;

	private int achieve;
	private int total;

	/// <summary>
	/// Builds a fresh set of three missions. Each draw removes its ID from challengeID, so one call
	/// never repeats an ID. The pool must hold at least one ID at every draw, because an empty list
	/// would still be indexed at 0.
	/// </summary>
	public void RandomMission ()
	{
		for (int i=0; i<3; i++) {
			int tempRandomId = GetRandomChallengeID ();
			// Column arguments to GetDailyMissions as used here: 1 gives the name, 2 the target, 3
			// the coin reward, 4 the fuel reward and 5 the mission number.
			string tempName = ExistingDBScript.Instance.GetDailyMissions (1, tempRandomId);
			challengeTxt [i].text = tempName;
			targetMissionValue [i] = int.Parse (ExistingDBScript.Instance.GetDailyMissions (2, tempRandomId));
			completedTxt [i].text = "0/" + targetMissionValue [i];
			int missionNo = int.Parse (ExistingDBScript.Instance.GetDailyMissions (5, tempRandomId));

				// Integer Random.Range excludes 100, so 0..99 gives 50 even and 50 odd values, an
				// even split between coins and fuel.
				int randomRewardType = Random.Range (0, 100);
				if (randomRewardType % 2 == 0) {
					int rewardCoins = int.Parse (ExistingDBScript.Instance.GetDailyMissions (3, tempRandomId));
					priceTxt [i].text = "+" + rewardCoins.ToString ();
					priceGold [i].SetActive (true);
					// After the slot number, the arguments line up with the columns
					// GetSelectedMissions reads as 1 to 7: name, target, progress 0, reward type
					// (0 for coins, 1 for fuel), amount, mission number and the claimed flag,
					// stored as "False".
					ExistingDBScript.Instance.InsertMission (i + 1, tempName, targetMissionValue [i], 0, 0, rewardCoins,missionNo, false.ToString ());
				} else {
					int rewardTank = int.Parse (ExistingDBScript.Instance.GetDailyMissions (4, tempRandomId));
					priceTxt [i].text = "+" + rewardTank.ToString ();
					priceFuelTank [i].SetActive (true);
					ExistingDBScript.Instance.InsertMission (i + 1, tempName, targetMissionValue [i], 0, 1, rewardTank,missionNo, false.ToString ());
				}
			// A new mission starts unclaimed and cannot be claimed until its progress reaches the
			// target.
			claimImage [i].texture = claimTexture [0];
			claimButton [i].interactable = false;
			// Moving the ID into challengeRandomID keeps it out of later draws; this list is not
			// cleared here, so repeated calls keep appending.
			ExistingDBScript.Instance.challengeRandomID.Add (tempRandomId);
			ExistingDBScript.Instance.challengeID.Remove (tempRandomId);
			ExistingDBScript.Instance.challengeNo.Add(int.Parse (ExistingDBScript.Instance.GetDailyMissions (5, tempRandomId)));
		}
			// Saves each ID in challengeRandomID under Challenges_1, Challenges_2 and so on, in
			// draw order.
			for (int i=0; i<ExistingDBScript.Instance.challengeRandomID.Count; i++) {
				PlayerPrefs.SetInt ("Challenges_" + (i + 1), ExistingDBScript.Instance.challengeRandomID [i]);
			}
	}

	private int GetRandomChallengeID ()
	{
		// Uniform index into the remaining pool; with 5 IDs left, the index is 0 to 4.
		int randomKey = Random.Range (0, ExistingDBScript.Instance.challengeID.Count);
		return ExistingDBScript.Instance.challengeID [randomKey];
	}

	/// <summary>
	/// Restores the three stored rows into the UI. GetSelectedMissions columns as used: 1 name, 2
	/// target, 3 progress, 4 reward type, 5 amount, 6 mission number, 7 claimed flag.
	/// </summary>
	public void GetMission ()
	{
		for (int i=1; i<4; i++) {
			challengeTxt [i - 1].text = ExistingDBScript.Instance.GetSelectedMissions (1, i);
			targetMissionValue [i - 1] = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (2, i));
			completedTxt [i - 1].text = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (3, i)) + "/" + targetMissionValue [i - 1];
			// Type "0" shows the gold icon, any other value the fuel tank; both branches show the
			// amount from column 5.
			if (ExistingDBScript.Instance.GetSelectedMissions (4, i).Equals ("0")) {
				priceTxt [i - 1].text = "+" + ExistingDBScript.Instance.GetSelectedMissions (5, i);
				priceGold [i - 1].SetActive (true);
			} else {
				priceTxt [i - 1].text = "+" + ExistingDBScript.Instance.GetSelectedMissions (5, i);
				priceFuelTank [i - 1].SetActive (true);
			}
			if (i.Equals (1))
				ExistingDBScript.Instance.challenge_1 =int.Parse(ExistingDBScript.Instance.GetSelectedMissions(3,i));
			else if (i.Equals (2))
				ExistingDBScript.Instance.challenge_2 = int.Parse(ExistingDBScript.Instance.GetSelectedMissions(3,i));
			else if (i.Equals (3))
				ExistingDBScript.Instance.challenge_3 = int.Parse(ExistingDBScript.Instance.GetSelectedMissions(3,i));
			// Appends to challengeNo without clearing it, the same list RandomMission fills.
			ExistingDBScript.Instance.challengeNo.Add(int.Parse (ExistingDBScript.Instance.GetSelectedMissions (6, i)));
			// Unclaimed slot: progress 7 of target 5 shows 5/5 and enables the button with its
			// animation, while progress 3 shows 3/5 and keeps the button disabled.
			if (bool.Parse (ExistingDBScript.Instance.GetSelectedMissions (7, i)).Equals (false)) {
				achieve = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (3, i));
				total = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (2, i));
				if (achieve >= total) {
					completedTxt [i - 1].text = total.ToString() + "/" + targetMissionValue [i - 1];
					claimImage [i - 1].texture = claimTexture [0];
					claimButton [i - 1].interactable = true;
					claimButton [i - 1].GetComponentInChildren<Animation> ().Play ();
				} else {
					claimImage [i - 1].texture = claimTexture [0];
					claimButton [i - 1].interactable = false;
				}
			} else {
				// A claimed slot shows as full with the claimed image. Its button stays
				// interactable, but ClaimChallenge returns early on that image.
				completedTxt [i - 1].text = targetMissionValue [i - 1] + "/" + targetMissionValue [i - 1];
				claimImage [i - 1].texture = claimTexture [1];
				claimButton [i - 1].interactable = true;
			}
		}
	}
	/// <summary>
	/// Same progress and claim-state refresh as GetMission, but it leaves names, rewards, the
	/// challenge counters and challengeNo untouched.
	/// </summary>
	public void UpdateChallengeData(){
		for (int i=1; i<4; i++) {
			targetMissionValue [i - 1] = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (2, i));
			completedTxt [i - 1].text = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (3, i)) + "/" + targetMissionValue [i - 1];
			if (bool.Parse (ExistingDBScript.Instance.GetSelectedMissions (7, i)).Equals (false)) {
				achieve = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (3, i));
				total = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (2, i));
				if (achieve >= total) {
					completedTxt [i - 1].text = total.ToString() + "/" + targetMissionValue [i - 1];
					claimImage [i - 1].texture = claimTexture [0];
					claimButton [i - 1].interactable = true;
					claimButton [i - 1].GetComponentInChildren<Animation> ().Play ();
				} else {
					claimImage [i - 1].texture = claimTexture [0];
					claimButton [i - 1].interactable = false;
				}
			} else {
				completedTxt [i - 1].text = targetMissionValue [i - 1] + "/" + targetMissionValue [i - 1];
				claimImage [i - 1].texture = claimTexture [1];
				claimButton [i - 1].interactable = true;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		// A tap counts only while no alert is open. Hitting a collider named Challenges raises
		// alertOpen, and CloseChallenge lowers it again.
		if (Input.GetMouseButtonDown (0) && MainBaseManager.alertOpen == 0) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit) && hit.transform.name.Equals ("Challenges")) {
				MainBaseManager.alertOpen++;
				MainBaseManager.instance.ClickSound ();
				MyExtension.Close (MainBaseManager.instance.headerPanel, "Close", true);
				MyExtension.Open (MainBaseManager.instance.dailyMission, "Open", true);
			}
		}
		if (DailyRewardsCore<DailyRewards>.instance.isInitialized) {
			// Time to the next reward event: shows hours and minutes while at least one hour
			// remains, otherwise minutes and seconds. For example, 2:05:30 shows 2HR 5Min and
			// 0:05:30 shows 5Min 30Sec.
			if (DailyRewardsCore<DailyRewards>.instance.eventTime.Hours > 0) {
				challengeTimerTxt.text = DailyRewardsCore<DailyRewards>.instance.eventTime.Hours.ToString () + "HR " + DailyRewardsCore<DailyRewards>.instance.eventTime.Minutes.ToString () + "Min";
			} else {
				challengeTimerTxt.text = DailyRewardsCore<DailyRewards>.instance.eventTime.Minutes.ToString () + "Min " + DailyRewardsCore<DailyRewards>.instance.eventTime.Seconds.ToString () + "Sec";
			}
		}
	}

	/// <summary>
	/// claimNo is 1 to 3. The claimed state is read from the slot's image, not from the stored row,
	/// and both are set to claimed before the reward is paid.
	/// </summary>
	public void ClaimChallenge(int claimNo){
		if (claimImage [claimNo-1].texture.Equals (claimTexture [1]))
			return;
		MainBaseManager.instance.ClickSound ();
		claimImage [claimNo-1].texture = claimTexture [1];
		ExistingDBScript.Instance.UpdateMissionSelected (claimNo, true.ToString());
		// Type "0" adds coins through SetCoin and spawns the yellow particle under the price
		// text's parent; any other type adds fuel through SetFuel with the red particle.
		if (ExistingDBScript.Instance.GetSelectedMissions (4, claimNo).Equals ("0")) {
			int rewardCoins = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (5, claimNo));
			MainBaseManager.instance.headerPanel.SetCoin (rewardCoins);
			Instantiate(particleYellow,priceTxt[claimNo-1].transform.parent);
		} else {
			int rewardFuelTank = int.Parse (ExistingDBScript.Instance.GetSelectedMissions (5, claimNo));
			MainBaseManager.instance.headerPanel.SetFuel (rewardFuelTank);
			Instantiate(particleRed,priceTxt[claimNo-1].transform.parent);
		}
		claimButton [claimNo-1].GetComponentInChildren<Animation> ().Stop ();
		BGSound.Instance.ClaimChallenge.Play ();
		GoogleMobileAdsDemoScript.Instance.LogEvent ("ClaimChallenge", "Clicked", "CompleteChallenge", 1);
	}

	/// <summary>
	/// Reverses the tap in Update: lowers alertOpen and swaps this panel back for the header.
	/// </summary>
	public void CloseChallenge(){
		MainBaseManager.instance.ClickSound ();
		MainBaseManager.alertOpen--;
		MyExtension.Close (MainBaseManager.instance.dailyMission, "Close",true);
		MyExtension.Open (MainBaseManager.instance.headerPanel, "Open",true);
	}
}
