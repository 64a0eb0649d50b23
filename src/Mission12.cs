/*
 * Runs a timed coin-collecting mission. Awake sets the timer to targetTime, selects power-up slot
 * 1 with a 4-second magnet and power-up number 2, schedules that power-up and the rocket launches,
 * and shows coins against targetCoins. Each frame while the game runs, Update refreshes that
 * progress and boosts the car once the target is reached early. It decides success or failure when
 * the timer runs out and respawns the magnet when it falls behind.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;

public class Mission12 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;

    [Header("CollectCoins")]
    public float targetCoins = 500;

    [Header("Timer")]
    public float targetTime = 50;
    public Transform magnetObject;
    private Vector3 relativePos;
    public float relativePosZ = 40;
    private void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 4;
        PlayAreaManager.instance.car.powerUpNo = 2;
        obstaclePooling.StartCoroutine("PowerUpItem");

        launchers.timeDelayforGenerate = 15;
        launchers.StartCoroutine("GenerateRockets");

        PlayAreaManager.instance.playMenu.isTimer = true;

        // Progress is shown as coins over target and as their ratio; 125 coins of 500 shows
        // "125/500" with the bar a quarter full.
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // Reaching the target early does not end the mission. The check waits while the
                // booster object is active, then boosts the car for the elapsed time, which is
                // targetTime minus the remaining counter.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();

                }
            }
            else
            {
                // When the counter reaches zero, the coin total alone decides between the complete
                // and failed panels.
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


            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(magnetObject.position);
            // The magnet is respawned once it is still active and more than relativePosZ units
            // behind the car in the car's local frame.
            if (relativePos.z < -relativePosZ && magnetObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }

    }
}
