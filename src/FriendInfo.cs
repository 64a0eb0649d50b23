/*
 * UI references for one friend row: a picture, a name and two score texts.
 */
using UnityEngine;
using UnityEngine.UI;
public class FriendInfo : MonoBehaviour {
	public Image profilePic;
	public Text profileName,goldScore,coinScore;
}
