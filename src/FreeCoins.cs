/*
 * Social reward panel. Tapping a collider named Sharing opens it. Each follow button checks
 * connectivity, opens that service's page, logs the click and pays 50 coins the first time. The
 * first-time test reads the tick marks, which CheckButton rebuilds from PlayerPrefs flags, so each
 * button sets its flag and then calls CheckButton. Opening plays the box animation forward, and
 * closing plays it backward.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoins : MonoBehaviour {
	/// <summary>
	/// Tick slots by service: 0 Facebook, 1 Instagram, 2 YouTube, 3 Google, 4 Twitter; the array
	/// needs at least five elements.
	/// </summary>
	public RawImage[] tickMark;
	public Animation box;
		void Start(){
			CheckButton ();
		}

		void Update(){
			// Ignored while any alert is open; FreeCoinsClick raises alertOpen, so later taps do
			// nothing until CloseClick lowers it.
			if (Input.GetMouseButtonDown (0) && MainBaseManager.alertOpen == 0) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit) && hit.transform.name.Equals ("Sharing")) {
					FreeCoinsClick ();
				}
			}
		}
		/// <summary>
		/// Only turns marks on, never off.
		/// </summary>
		void CheckButton(){
			if (PlayerPrefs.GetInt ("FacebookLike") == 1) {
				tickMark [0].enabled = true;
			}
			if (PlayerPrefs.GetInt ("InstagramFollow") == 1) {
				tickMark [1].enabled = true;
			}
			if (PlayerPrefs.GetInt ("TwitterFollow") == 1) {
				tickMark [4].enabled = true;
			}
			if (PlayerPrefs.GetInt ("YoutubeSubscribe") == 1) {
				tickMark [2].enabled = true;
			}
			if (PlayerPrefs.GetInt ("Google_Follow") == 1) {
				tickMark [3].enabled = true;
			}
		}
		public void FreeCoinsClick(){
			MainBaseManager.alertOpen++;
			MainBaseManager.instance.ClickSound ();
			MyExtension.Close (MainBaseManager.instance.headerPanel, "Close", true);
			MyExtension.Open (this, "Open", true);
			// Speed 1 plays the box clip forward.
			box ["Take 001"].speed = 1f;
			box.Play ("Take 001");
		
		}
		public void FacebookLike(){
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				MainBaseManager.instance.messagePanel.OpenAlert ("No Internet Connection !");
				return;
			}
			// Opens the installed Facebook app's page link when the app is present, otherwise the
			// web page.
			if (checkPackageAppIsPresent ("com.facebook.katana")) {
				Application.OpenURL ("fb://page/000000000000000");
			} else {
				Application.OpenURL ("https://www.facebook.com/ExampleGamesPage/");
			}
			GoogleMobileAdsDemoScript.Instance.LogEvent ("FacebookLike", "Clicked", "Clicked to like Facebook", 1);
			// Pays only while the tick is off, so a repeat click opens the page again but pays
			// nothing.
			if (!tickMark [0].enabled) {
				MainBaseManager.instance.headerPanel.SetCoin (50);
			}
			PlayerPrefs.SetInt ("FacebookLike", 1);
			CheckButton ();
		}
	/// <summary>
	/// Android check through the Java bridge. It asks the current activity's PackageManager for
	/// installed packages and compares each packageName, returning true on the first exact match
	/// and false when none match.
	/// </summary>
	bool checkPackageAppIsPresent(string package)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

		AndroidJavaObject appList= packageManager.Call<AndroidJavaObject>("getInstalledPackages",0);
		int size = appList.Call<int>("size");

		for(int i = 0; i < size; i++)
		{
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get",i);
			string packageNew = appInfo.Get<string>("packageName");
			appInfo.Dispose();
			if( packageNew.CompareTo(package) == 0)
			{
				return true;
			}
		}
		return false;
	}
		public void InstagramFollow(){
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				MainBaseManager.instance.messagePanel.OpenAlert ("No Internet Connection !");
				return;
			}
			Application.OpenURL ("https://www.instagram.com/examplegamesstudio/");
			GoogleMobileAdsDemoScript.Instance.LogEvent ("InstagramFollow", "Clicked", "Clicked to follow Instagram", 1);
			if (!tickMark [1].enabled) {
				MainBaseManager.instance.headerPanel.SetCoin (50);
			}
			PlayerPrefs.SetInt ("InstagramFollow", 1);
			CheckButton ();
		}
		public void TwitterFollow(){
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				MainBaseManager.instance.messagePanel.OpenAlert ("No Internet Connection !");
				return;
			}
			Application.OpenURL ("https://twitter.com/ExampleGamesStudio");
			GoogleMobileAdsDemoScript.Instance.LogEvent ("TwitterFollow", "Clicked", "Clicked to like Twitter", 1);
			if (!tickMark [4].enabled) {
				MainBaseManager.instance.headerPanel.SetCoin (50);
			}
			PlayerPrefs.SetInt ("TwitterFollow", 1);
			CheckButton ();
		}
		public void YoutubeSubscribe(){
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				MainBaseManager.instance.messagePanel.OpenAlert ("No Internet Connection !");
				return;
			}
			Application.OpenURL ("https://www.youtube.com/channel/UC0000000000000000000000");
			GoogleMobileAdsDemoScript.Instance.LogEvent ("YoutubeSubscribe", "Clicked", "Clicked to like Youtube", 1);
			if (!tickMark [2].enabled) {
				MainBaseManager.instance.headerPanel.SetCoin (50);
			}
			PlayerPrefs.SetInt ("YoutubeSubscribe", 1);
			CheckButton ();
		}
		public void Google_Follow(){
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				MainBaseManager.instance.messagePanel.OpenAlert ("No Internet Connection !");
				return;
			}
			Application.OpenURL ("https://plus.google.com/000000000000000000000");
			GoogleMobileAdsDemoScript.Instance.LogEvent ("Google_Follow", "Clicked", "Clicked to like GoolePlus", 1);
			if (!tickMark [3].enabled) {
				MainBaseManager.instance.headerPanel.SetCoin (50);
			}
			PlayerPrefs.SetInt ("Google_Follow", 1);
			CheckButton ();
		}


		public void CloseClick(){
			MainBaseManager.alertOpen--;
			MainBaseManager.instance.ClickSound ();
			MyExtension.Open (MainBaseManager.instance.headerPanel, "Open",true);
			MyExtension.Close (MainBaseManager.instance.freeCoins, "Close", true);
			// A negative speed starting at the clip's end plays the opening animation in reverse.
			box ["Take 001"].speed = -1f;
			box ["Take 001"].time = box ["Take 001"].length;
			box.Play ("Take 001");
		}
}
