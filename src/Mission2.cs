/*
 * Runs a timed coin mission with no rockets. Awake writes the mission text to the three panels,
 * loads targetTime into the countdown, shows coins against targetCoins and disables the shared
 * launchers. Update keeps that readout current, boosts the car once the coin target is met while
 * time remains, and picks the complete or failed panel when the countdown ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mission2 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;


    [Header("CollectCoins")]
    public float targetCoins = 500f;

    [Header("Timer")]
    public float targetTime = 50f;


    void Awake()
    {
        //message about levels
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        //set mission information
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;


        // The play menu counts this value down, and the mission result is decided only once it is
        // no longer positive.
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //set target text
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString()+"/"+targetCoins.ToString();
        // targetCoins must be non-zero; with 500, a total of 125 coins fills a quarter of the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;


        //disabled launchers
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {

            //Targets mission
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString()+"/"+targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;


            //Final mission game
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                
                if(PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    //disabled launchers
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    // The boost time equals the time already elapsed: 50 - 30 = 20 when 30 seconds
                    // remain.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
                
            }
            else
            {
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
                {
                    // gamestart is cleared first so that the outcome is shown only once; only the
                    // coin total at timeout decides it.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
                

            }

        }
    }
}
