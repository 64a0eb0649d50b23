/*
 * Runs a timed pumpkin-collecting mission with waves of three rockets. Awake writes the mission
 * text, the countdown and the pool and launcher settings, then starts the power-up and rocket
 * coroutines. Update runs only while PlayAreaManager.gamestart is true. Each frame it updates the
 * "collected/target" readout, triggers a boost when the target is met early, and when the timer
 * reaches zero it opens either the complete panel or the failed panel. It also respawns the
 * pumpkin once the car has passed it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission22 : MonoBehaviour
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
    public int noOfRocketsGroups = 3;

    /// <summary>
    /// Every value the coroutines read is set before StartCoroutine is called.
    /// </summary>
    private void Awake()
    {
        //show Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //PowerUp
        obstaclePooling.powerItem = 4;
        // powerUpNo is set to the same number as the pumpkin target.
        PlayAreaManager.instance.car.powerUpNo = targetPumpkins;
        obstaclePooling.powerTimer = 2f;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //Launcher
        launchers.no_ofGenerate = 3;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 3f;
        // Runs synchronously up to its first yield, so the first wave fires during Awake.
        StartCoroutine("RocketsGroup");

        //PlayMenu
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
        // With 2 of 5 pumpkins the fill is 2 / 5 = 0.4. Because targetPumpkins is a float, the
        // division is not truncated to an integer.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;
    }

    /// <summary>
    /// Waves are spaced waitRocketsTime * timeDelayforGenerate apart, which is 10 * 3 = 30 seconds
    /// by default. noOfRocketsGroups counts down the remaining waves.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups -= 1;
            // The check is for exactly zero. The default of 3 reaches it after the third wave.
            if (noOfRocketsGroups == 0)
            {
                StopCoroutine("RocketsGroup");
            }

            //Delay Rockets
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Puts the wave size back to 3 before the next GenerateRockets call.
            launchers.no_ofGenerate = 3;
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
                // The target is met with time left. The rocket coroutines are stopped and the
                // launchers hidden so no new waves start.
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // The boost length is the elapsed time. For example, 60 - 40 = 20 seconds.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // Time up. Reaching the target gives a complete, anything less a fail, and either
                // result clears gamestart.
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
            // The relative z is in the car's local space, so a value below -relativePosZ means the
            // pumpkin is that far behind the car.
            if (relativePos.z < -relativePosZ && pumpkinObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
