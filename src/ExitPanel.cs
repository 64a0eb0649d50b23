/*
 * Exit dialog that shows a poster for another game and lets the player quit, dismiss the dialog or
 * open the poster's link. GetRandomTextures picks a poster index different from the saved one,
 * saves it and shows it. InstallNowClick reuses that same index into moreGamesLink, so it relies
 * on an earlier GetRandomTextures call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : MonoBehaviour {
	public RawImage posterImage;

	private List<int> randomTex=new List<int>();
	private int random,texNo;

	public void GetRandomTextures(){
		texNo = PlayerPrefs.GetInt ("RandomTexture");
		randomTex.Clear ();
		// With 4 posters and 2 saved, the candidates are 0, 1 and 3.
		for (int i = 0; i < MainBaseManager.instance.posterTexture.Length; i++) {
			if (i != texNo)
				randomTex.Add (i);
		}
		random = Random.Range (0, randomTex.Count);
		PlayerPrefs.SetInt ("RandomTexture", randomTex[random]);
		posterImage.texture = MainBaseManager.instance.posterTexture [randomTex[random]];
	}
		public void YesClick(){
			Application.Quit ();
		}
		public void NoClick(){
				MainBaseManager.instance.ClickSound ();
				MainBaseManager.alertOpen--;
				MyExtension.Close (MainBaseManager.instance.exitPanel, "Close",true);
		}
	public void InstallNowClick(){
		MainBaseManager.instance.ClickSound ();
		Application.OpenURL (MainBaseManager.instance.moreGamesLink [randomTex[random]]);
		GoogleMobileAdsDemoScript.Instance.LogEvent (MainBaseManager.instance.posterTexture [randomTex[random]].name, "OpenLink", "Clicked", 1);
	}

}
