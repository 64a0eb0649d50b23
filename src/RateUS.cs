/*
 * Runs the rate prompt. Rating now records RateClick = 1 and calls RateUs, while later only closes
 * the prompt. Both release one alertOpen count, but only when a MainBaseManager exists in the
 * current scene.
 */
using UnityEngine;

public class RateUS : MonoBehaviour
{

    public void RateUSNow()
    {
        if (MainBaseManager.instance != null)
        {
            MainBaseManager.alertOpen--;
        }
        BGSound.Instance.BT_Sound_Effect();
        PlayerPrefs.SetInt("RateClick", 1);
        GoogleMobileAdsDemoScript.Instance.RateUs();
        this.Close("Close",true);
    }

    public void RateUSLater()
    {
        if (MainBaseManager.instance != null)
        {
            MainBaseManager.alertOpen--;
        }
        BGSound.Instance.BT_Sound_Effect();
        this.Close("Close",true);
    }

    public void MoreGameClick()
    {
        BGSound.Instance.BT_Sound_Effect();
        GoogleMobileAdsDemoScript.Instance.MoreGames();
    }
}
