/*
 * Runs a timed coin-collection mission with rockets switched off. Awake writes the mission text to
 * the three panels, starts the countdown at targetTime, disables the manager's launchers and
 * starts the pool's power-up coroutine after setting the car's magnet values. Update works only
 * while the static gamestart flag holds. It refreshes the coin counter, boosts the car once
 * totalCoins reaches the target with time left, and picks the completed or failed panel once the
 * timer reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission3 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("CollectCoins")]
    public float targetCoins = 500;

    [Header("Timer")]
    public float targetTime = 50;

    void Awake()
    {
        //Mission Compleat Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);   //1 == Mode
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;


        // Mission Obstacle Message
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        // This mission has no launcher field of its own, so rockets are turned off through the
        // manager's launchers object.
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        //Timer
        PlayAreaManager.instance.playMenu.isTimer = true;

        //ObstaclePooling
        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 6;
        PlayAreaManager.instance.car.powerUpNo = 1;
        // The car's magnet and power-up values are set before PowerUpItem starts, since the
        // coroutine runs up to its first yield at once.
        obstaclePooling.StartCoroutine("PowerUpItem");


        //Call Coins counter
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Shows the starting ratio before the first Update, so 0 of 500 coins gives 0.0.
        // targetCoins must be nonzero.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Call Coins counter
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() +
                    "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;

            //time
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The booster check makes this block fire once, not on every frame while the boost
                // is active.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    // Boost duration is the time already used: targetTime 50 minus a counter of 35
                    // gives 15.
                    PlayAreaManager.instance.car.boostTimer = (targetTime - PlayAreaManager.instance.playMenu.timerCounter);
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // At time-out, coins at or above targetCoins complete the mission, and anything
                // less fails it.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
                {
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
