using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Script for message panel.
/// </summary>
public class UtilityMessagePanel : MonoBehaviour
{
	public Text messageText;
	/// <summary>
	/// Opens the alert.
	/// </summary>
	/// <param name="alertMessage">Alert message.</param>
	public void OpenAlert(string alertMessage)
	{
		// The text is set before the panel opens, so the panel never shows a stale message.
		messageText.text = alertMessage;
		MyExtension.Open(this, "Open", true);
	}

	/// <summary>
	/// Close click.
	/// </summary>
	public void CloseClick()
	{ 	
		BGSound.Instance.BT_Sound_Effect();
		MyExtension.Close(this, "Close", true);
	}
}
