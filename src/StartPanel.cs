using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.SocialPlatforms;
using ProgressBar;
using UnityEngine.Advertisements;
using deVoid.Utils;
using DG.Tweening;
using UnityEngine.SceneManagement;
//Script to Start the game, let user Login Via differntiating method
public class StartPanel : MonoBehaviour
{
	/// <summary>
	/// isTwitter is only read back from the stored isTwitterLogin flag. No button here sets it.
	/// </summary>
	public enum socialLogin
	{
		isGoogle,
		isTwitter,
		isGuest
	}

	/// <summary>
	/// The tick mark.
	/// </summary>
	public RawImage tickMark;
	/// <summary>
	/// The message panel.
	/// </summary>
	public UtilityMessagePanel messagePanel;

	/// <summary>
	/// The instance.
	/// </summary>
	public static StartPanel instance;
	/// <summary>
	/// The social.
	/// </summary>
	public socialLogin social = socialLogin.isGuest;

	
	/// <summary>
	/// Awake this instance.
	/// Checking for already Logged In user
	/// </summary>
	private void Awake()
	{

		// This runs on every start screen load, before the login checks.
		PlayerPrefs.SetInt("RateUs", 3);
		instance = this;
		// A stored login skips this screen and goes to the Loading scene. Loading reads Scene_No
		// to choose where to go next.
		if (PlayerPrefs.GetInt("isGoogleLogin") == 1)
		{
			//Already Google Logged In
			PlayerPrefs.SetInt("First_Scene", 0); 
			PlayerPrefs.SetString("Scene_No", "Main_Screen"); 
			SceneManager.LoadScene("Loading"); 
		}
		else if (PlayerPrefs.GetInt("isGuestLogin") == 1)
		{
			//Already Guest Logged In
			PlayerPrefs.SetInt("First_Scene", 0); 
			PlayerPrefs.SetString("Scene_No", "Main_Screen"); 
			SceneManager.LoadScene("Loading"); 
		}
		else if (PlayerPrefs.GetInt("isTwitterLogin") == 1)
		{
			//Already Twitter Logged In
			PlayerPrefs.SetInt("First_Scene", 0); 
			PlayerPrefs.SetString("Scene_No", "Main_Screen"); 
			SceneManager.LoadScene("Loading"); 
		}
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		//tick is not ticked by default
		tickMark.enabled = false;
	}

	/// <summary>
	/// Method to detect Google Logins
	/// </summary>
	public void Googlelogin()
	{ 
		BGSound.Instance.BT_Sound_Effect();

		//user ticked, internet connectity check and login
		if (tickMark.enabled)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{ 
				messagePanel.OpenAlert("No Internet Connection !"); 
			}
			else
			{
				social = socialLogin.isGoogle;
				// This only starts the Google login. Storing isGoogleLogin and changing scene are
				// not done here.
				Leaderboard.Instance.GoogleLogin();
			}
		}
		//user not ticked 
		else
		{
			messagePanel.OpenAlert("Please Accept the Agreement and Privacy Policy !");
		}
    }

	/// <summary>
	/// Method to detect Guest Logins
	/// </summary>
	public void GuestClick()
	{ 
		BGSound.Instance.BT_Sound_Effect();

		//user ticked and  login
		if (tickMark.enabled)
		{   
			// First_Scene differs from the already-logged-in path, which stores 0, so the next
			// scene can tell a new guest apart.
			PlayerPrefs.SetInt("First_Scene", 123456); 
			PlayerPrefs.SetInt("isGuestLogin", 1); 
			PlayerPrefs.SetString("Scene_No", "Main_Screen"); 
			SceneManager.LoadScene("Loading");
		}
		//user not ticked 
		else
		{ 
			messagePanel.OpenAlert("Please Accept the Agreement and Privacy Policy !");
		}
	}

	/// <summary>
	/// Method to detect tick mark click
	/// </summary>
	public void TickClick()
	{
		//user not ticked 
		if (tickMark.enabled)
		{
			tickMark.enabled = false;
		}
		//user ticked
		else
		{
			// The tick's visibility itself serves as the accepted-terms flag that both login
			// buttons check.
			tickMark.enabled = true;
		}
	}
}
