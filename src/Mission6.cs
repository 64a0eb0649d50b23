/*
 * Runs a timed coin mission without rockets or a shield check. Awake shows the mission text on the
 * three panels, sets the countdown, switches the launchers object off and starts the power-up
 * routine on obstaclePooling. Update works only while PlayAreaManager.gamestart is set. It
 * refreshes the coin counter and boosts the car once targetCoins is reached with time left. At
 * zero time it completes or fails the mission by the coin total.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mission6 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
   
    private string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("CollectCoins")]
    public float targetCoins = 500f;
    [Header("Timer")]
    public float targetTime = 50f;
    
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 5f;
        PlayAreaManager.instance.car.powerUpNo = 2f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
        .instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Float division: 250 of 500 coins sets the bar to 0.5.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalCoins / targetCoins;
    }
  
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
                    .instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
                    PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalCoins / targetCoins;
            if(PlayAreaManager.instance.playMenu.timerCounter > 0f ){
                // The booster check keeps the boost from being triggered again on frames while the
                // booster object is active.
                if(PlayAreaManager.instance.car.totalCoins >= targetCoins && 
                                        !PlayAreaManager.instance.car.booster.activeSelf){
                StopAllCoroutines();
                PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                // The timer runs five times faster, and the boost lasts the time already used.
                PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                // With targetTime 50 and 20 seconds left, boostTimer is 30.
                PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter; 
                PlayAreaManager.instance.car.BoostCar();
            }
            }
            else if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
            {
                // Clearing gamestart first makes later frames skip this block, so the result panel
                // is shown once; more than 500 coins still counts as complete.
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
