/*
 * Facebook friends panel. Its close button lowers alertOpen and brings the header back; the invite
 * handler has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
public class FBFriendsPanel : MonoBehaviour {
	public GameObject friendsInfoObj;
	public Transform parentObj;

	public void CloseClick(){
		
		MainBaseManager.alertOpen--;
		MainBaseManager.instance.ClickSound ();
		MyExtension.Open (MainBaseManager.instance.headerPanel, "Open", true);
		MyExtension.Close (MainBaseManager.instance.fBFriendsPanel, "Close", true);


	}



		public void FBInviteClick(){
		}
}
