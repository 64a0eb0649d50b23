/*
 * Restores and saves the music and sound volumes, mirrors the sign-in state with HeaderPanel, and
 * switches between the credits and audio views. Volumes are stored in PlayerPrefs MusicVolume and
 * SoundVolume, and the music source plays at 0.7 of the slider value. Sign-in and sign-out set the
 * isGoogleLogin flag and then refresh both this panel and the header so they agree.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{
    public Image musicFillAmount;
    public Image soundFillAmount;
    public Slider sliderMusic;
    public Slider sliderSound;
    public GameObject googleSignIn;
    public GameObject googleLogOut;
    public GameObject creditObj;
    public GameObject audioObj;

    /// <summary>
    /// Music reads 0 only before it has ever been set. The volumes are then seeded to 1 and Music
    /// is given a nonzero value, so later launches keep the saved volumes. Awake runs before Start,
    /// which reads these values.
    /// </summary>
    void Awake()
    {
        if(PlayerPrefs.GetInt("Music").Equals(0))
        {
            PlayerPrefs.SetFloat("SoundVolume", 1);
            PlayerPrefs.SetFloat("MusicVolume", 1);
            PlayerPrefs.SetInt("Music", 123456);
        }
    }
    void Start()
    {
        sliderMusic.value = PlayerPrefs.GetFloat("MusicVolume");
        sliderSound.value = PlayerPrefs.GetFloat("SoundVolume");
        musicFillAmount.fillAmount = sliderMusic.value;
        soundFillAmount.fillAmount = sliderSound.value;
        BGSound.Instance.BT_Sound.volume = sliderSound.value;
        // For example, a music slider at 0.5 gives a music volume of 0.35.
        BGSound.Instance.BG_Sound.volume = 0.7f * sliderMusic.value;
        if (Social.localUser.authenticated)
        {
            if (PlayerPrefs.GetInt("isGoogleLogin").Equals(1))
            {
                CheckGoogleLogin(true);
            }
            else
            {
                CheckGoogleLogin(false);
            }
        }
        else
        {
            CheckGoogleLogin(false);
        }
    }
    /// <summary>
    /// Follows the same rules as HeaderPanel.CheckGoogleLogin, but toggles the sign-in and sign-out
    /// buttons.
    /// </summary>
    public void CheckGoogleLogin(bool islogin)
    {
        if (islogin)
        {
            if (PlayerPrefs.GetInt("isGoogleLogin").Equals(1))
            {
                googleSignIn.SetActive(false);
                googleLogOut.SetActive(true);
            }
            else
            {
                googleSignIn.SetActive(true);
                googleLogOut.SetActive(false);
            }
        }
        else
        {
            googleSignIn.SetActive(true);
            googleLogOut.SetActive(false);
        }
    }
    /// <summary>
    /// The slider callbacks save every change immediately, so no separate save step exists.
    /// </summary>
    public void SoundBar()
    {
        soundFillAmount.fillAmount = sliderSound.value;
        BGSound.Instance.BT_Sound.volume = sliderSound.value;
        PlayerPrefs.SetFloat("SoundVolume",sliderSound.value);
    }
    public void MusicBar()
    {
        musicFillAmount.fillAmount = sliderMusic.value;
        BGSound.Instance.BG_Sound.volume = 0.7f * sliderMusic.value;
        PlayerPrefs.SetFloat("MusicVolume", sliderMusic.value);
    }
    /// <summary>
    /// Releases the count that HeaderPanel.SettingClick took and hides credits, so the panel opens
    /// next time without them.
    /// </summary>
    public void SettingBackClick()
    {
        MainBaseManager.alertOpen--;
        MainBaseManager.instance.ClickSound();
        MainBaseManager.instance.headerPanel.Open("Open",true);
        MainBaseManager.instance.settingPanel.Close("Close",true);
        creditObj.SetActive(false);
    }
    public void PrivacyPolicyClick()
    {
        MainBaseManager.instance.ClickSound();
        Application.OpenURL("http://studio.example/privacy-policy");
    }
    public void CreditsClick()
    {
        MainBaseManager.instance.ClickSound();
        creditObj.SetActive(true);
        audioObj.SetActive(false);
    }
    public void AudioClick()
    {
        MainBaseManager.instance.ClickSound();
        creditObj.SetActive(false);
        audioObj.SetActive(true);
    }

    public void TermsOFUseClick()
    {
        MainBaseManager.instance.ClickSound();
    }

    public void GoogleSignINClick()
    {
        MainBaseManager.instance.ClickSound();
        PlayerPrefs.SetInt("isGoogleLogin",1);
        CheckGoogleLogin(Social.localUser.authenticated);
        MainBaseManager.instance.headerPanel.CheckGoogleLogin(Social.localUser.authenticated);
    }
    /// <summary>
    /// Clears the flag and refreshes both panels to the sign-in state. The social session itself is
    /// not changed here.
    /// </summary>
    public void GoogleLogoutClick()
    {
        MainBaseManager.instance.ClickSound();
        PlayerPrefs.SetInt("isGoogleLogin", 0);
        CheckGoogleLogin(false);
        MainBaseManager.instance.headerPanel.CheckGoogleLogin(false);
    }

}
