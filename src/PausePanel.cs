/*
 * Handles the pause menu buttons. Each button that leaves or resumes sets Time.timeScale back to
 * 1, undoing the 0 that PlayMenuPanel.PauseClick schedules.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Soomla.Store;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using EasyMobile;

public class PausePanel : MonoBehaviour
{

	#region "Main Referances"

	public Text missionTxt, missionNoTxt;

	#endregion

	#region "MonoBehaviour Functions"

	void Start ()
	{
		missionNoTxt.text = "Mission " + PlayerPrefs.GetInt ("Mission").ToString ();
	}

	#endregion

	#region "Custom Functions"

	public void RestartClick ()
	{
		Time.timeScale = 1;
		PlayAreaManager.instance.ClickSound ();
        // Time.timeScale carries over scene loads, so it is reset above before the current scene
        // reloads by build index.
        SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void ContinueClick ()
	{
		// PauseClick sets the time scale to 0 only after 0.7 s. Cancelling that pending call keeps
		// a quick resume from freezing the game.
		PlayAreaManager.instance.playMenu.CancelInvoke ("TimeZero");
		Time.timeScale = 1;
		PlayAreaManager.instance.ClickSound ();
		MyExtension.Close (PlayAreaManager.instance.pausePanel, "Close", true);
	}

	public void HomeClick ()
	{
		Time.timeScale = 1;
		PlayAreaManager.instance.ClickSound ();
        PlayerPrefs.SetInt("RateUs", 0);
        PlayerPrefs.SetString("Scene_No", "Main_Screen");
        SceneManager.LoadScene ("Loading");
        GoogleMobileAdsDemoScript.Instance.Show_I();
    }

	public void OptionsClick ()
	{
		PlayAreaManager.instance.ClickSound ();
	}
	#endregion
}
