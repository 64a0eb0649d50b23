/*
 * Runs a timed pumpkin-collecting mission with five rocket waves. The car's totalPumpkins is
 * compared with targetPumpkins both for the on-screen progress and for the outcome when the
 * countdown ends. Awake sets the mission text, the countdown, the pool and the launchers and
 * starts their coroutines. Update, gated by PlayAreaManager.gamestart, handles the early boost,
 * completion or failure at zero time, and respawning the pumpkin once it falls behind the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission28 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;
    //Script
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;

    //PowerUpObject
    public Transform pumpkinObject;
    Vector3 relativePos;

    [Header("Destroy Pumpkins")]
    public float targetPumpkins = 5;

    [Header("Timer")]
    public float targetTime = 60;

    public float relativePosZ = 40f;
    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 5;


    private void Awake()
    {
        //show Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        // Update checks this countdown against zero each frame.
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //PowerUp
        obstaclePooling.powerItem = 4;
        // The car's powerUpNo follows the pumpkin target.
        PlayAreaManager.instance.car.powerUpNo = targetPumpkins;
        obstaclePooling.powerTimer = 2f;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //Launcher
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 3f;
        StartCoroutine("RocketsGroup");

        //PlayMenu
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
        // Example: 3 pumpkins of 5 shows "3/5" with a fill of 0.6.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;
    }

    /// <summary>
    /// Five waves of 5 rockets at 30 second spacing (10 * 3): 0, 30, 60, 90 and 120 seconds. Waves
    /// after the 60 second countdown are still scheduled.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups -= 1;
            if (noOfRocketsGroups == 0)
            {
                // Reaching zero stops the coroutine after this wave.
                StopCoroutine("RocketsGroup");
            }

            //Delay Rockets
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Each wave after the first starts again from 5 rockets.
            launchers.no_ofGenerate = 5;
        }
    }

    private void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;


            //Win or Fail
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The target has been reached early. Rockets keep coming, because nothing here
                // stops the coroutines or the launchers. The booster check stops the boost from
                // restarting every frame.
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // Example: 60 - 35 = 25 seconds of boost.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // Time is up. At least targetPumpkins means completion, and otherwise the failed
                // panel opens.
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins)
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

            //SpawnPowerUp
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(pumpkinObject.position);
            // Once the active pumpkin is more than relativePosZ units behind the car, a new one is
            // requested from the pool.
            if (relativePos.z < -relativePosZ && pumpkinObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
