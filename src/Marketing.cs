/*
 * Handles the marketing poster: a click opens the promoted app link and logs an event, and closing
 * just plays the Close animation. Both paths release one alertOpen count.
 */
using UnityEngine;

public class Marketing : MonoBehaviour
{
	public Animation bg;
	public UnityEngine.UI.RawImage poster;

	public void PosterClick()
	{
		MainBaseManager.instance.ClickSound();
		Application.OpenURL(GoogleMobileAdsDemoScript.Instance.applinkURL);
		GoogleMobileAdsDemoScript.Instance.LogEvent(GoogleMobileAdsDemoScript.Instance.marketingAppName, "OpenLink", "Clicked", 1);
		bg.Play("Close");
		MainBaseManager.alertOpen--;
	}

	public void ClosePoster()
	{
		MainBaseManager.alertOpen--;
		MainBaseManager.instance.ClickSound();
		bg.Play("Close");
	}
}
