/*
 * Drives the in-play HUD. A 3-2-1-Go countdown starts the run, a mission timer counts down or up,
 * a power-up bar drains while skidding is on, and popups show coins and fuel tanks earned. The
 * static PlayAreaManager.gamestart and Skidonoff flags, both set by StartGame, gate the timer and
 * the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayMenuPanel : MonoBehaviour
{

	#region "Main Referances"

	public Text missionTxt;
	public Text timerTxt;
	public Text targetTxt;
	public Image targetFillAmount;
    public Image powerUpTimer;
    public RawImage powerUpImage;
    public Texture[] powerUpTexture;
    public Text earnCoinText;
	public Text earnFuelTankText;
	public Text numbers;
	/// <summary>
	/// These are seconds shown as mm:ss. Update lowers them when isTimer is true and raises them
	/// otherwise.
	/// </summary>
	public float timerCounter;
	public bool isTimer;
	System.TimeSpan timeSpan;
	#endregion

	#region minus_power_mineral_adjust

	float drained;
	float minusPower;
    public bool isRunningTimer = true;
    public float timerSpeed = 1;

	#endregion

	#region "MonoBehaviour Functions"

	void Start ()
	{
		StartCoroutine ("StartGame");
		timeSpan = System.TimeSpan.FromSeconds (timerCounter);
		timerTxt.text = timeSpan.Minutes.ToString ("00") + ":" + timeSpan.Seconds.ToString ("00"); 
	}

	public void StopCouroutinePower ()
	{
		// The bar is stopped only if it shows powerUpTexture[1] and still has fill left.
		if (powerUpImage.texture == powerUpTexture [1] && powerUpTimer.fillAmount > 0) {
			StopCoroutine ("PowerTimer");
			powerUpTimer.GetComponentInParent<Animation> ().Play ("Close");
		}
	}

	/// <summary>
	/// The bar drains in 0.1 s ticks of 0.1 / timer, and only while Skidonoff is true. Example: a
	/// timer of 5 gives 0.02 per tick, so 50 ticks (5 s of skidding) empty it.
	/// </summary>
	public IEnumerator PowerTimer (float timer)
	{		
		powerUpTimer.fillAmount = 1;
		powerUpTimer.GetComponentInParent<Animation> ().Play ("Open");

		yield return new WaitForSeconds (0.5f);

		drained = 0;
		minusPower = 1f / timer * 0.1f;


		while (true) {
			if (!PlayAreaManager.Skidonoff) {
				yield return null;
			} else {
				yield return new WaitForSeconds (0.1f);
				drained += minusPower;
				powerUpTimer.fillAmount -= minusPower;
				if (drained >= 1) {
					powerUpTimer.GetComponentInParent<Animation> ().Play ("Close");
					StopCoroutine ("PowerTimer");
				}
			}
		}
	}

	public void earnCoins (int earnPoints)
	{
		earnCoinText.text = earnPoints.ToString ();		
		earnCoinText.GetComponentInParent<Animation> ().Play ("Coin");
	}

	public void earnFuelTank (int earnPoints)
	{
		earnFuelTankText.text = earnPoints.ToString ();		
		earnFuelTankText.GetComponentInParent<Animation> ().Play ("FuelTank");
	}

	#endregion

	#region "Custom Functions"

	/// <summary>
	/// After 1 s this shows 3, then every 1.2 s it shows 2, 1 and Go. The tick after Go, about 5.8
	/// s after Start, sets gamestart and Skidonoff and starts the engine.
	/// </summary>
	IEnumerator StartGame ()
	{
		yield return new WaitForSeconds (1f);
		int count = 3; 
		numbers.text = count.ToString ();

		numbers.GetComponent<Animation> ().Play ();
		while (true) {
			yield return new WaitForSeconds (1.2f);
			if (count == 0) {
				PlayAreaManager.gamestart = true;
				PlayAreaManager.Skidonoff = true;
				numbers.enabled = false;
				PlayAreaManager.instance.solidController.isEngineRunning = true;
				PlayAreaManager.instance.solidController._engineSound.Play ();
				StopCoroutine ("StartGame");
			}

			count -= 1;

			if (count == 0) {
				numbers.text = "Go";
			} else {
				numbers.text = count.ToString ();
			}
			numbers.GetComponent<Animation> ().Play ();
		}
	}

	void Update ()
	{
		if (PlayAreaManager.gamestart && isRunningTimer) {
            if (isTimer)
            {
                timerCounter -= Time.deltaTime * timerSpeed;
                timeSpan = System.TimeSpan.FromSeconds(timerCounter);
                timerTxt.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
            }
            else
            {
                timerCounter += Time.deltaTime * timerSpeed;
                timeSpan = System.TimeSpan.FromSeconds(timerCounter);
                timerTxt.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
            }
		}
	}

	public void PauseClick ()
	{
		// Time stops 0.7 s after the panel starts opening; PausePanel.ContinueClick cancels this
		// call.
		Invoke ("TimeZero", 0.7f);
		PlayAreaManager.instance.ClickSound ();
		MyExtension.Open (PlayAreaManager.instance.pausePanel, "Open");
	}

	void TimeZero ()
	{
		Time.timeScale = 0f;
	}
	#endregion
}
