/*
 * Runs a timed pumpkin-collecting mission. Awake shows the mission text, loads the countdown,
 * configures the shared ObstaclePooling and Launchers objects and starts their coroutines, and
 * RocketsGroup fires a fixed number of rocket waves. While PlayAreaManager.gamestart is set,
 * Update refreshes the progress readout each frame, checks for a win or a failure against the
 * timer, and asks the pool for a new pumpkin once the current one is left behind. Either outcome
 * clears gamestart, which stops all further Update work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission21 : MonoBehaviour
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
    public int noOfRocketsGroups =3;



    /// <summary>
    /// The pool and launcher settings are written before their coroutines are started, so the
    /// coroutines read the new values from their first step.
    /// </summary>
    private void Awake()
    {        
        //show Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        // The play menu counts down from targetTime. Update treats a counter at or below zero as
        // time up.
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //PowerUp
        obstaclePooling.powerItem = 4;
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
        // Seeds the readout before the first frame. With 0 of 5 collected it shows "0/5" and a
        // fill of 0.
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;
    }

    /// <summary>
    /// Fires one wave at once, then waits waitRocketsTime * timeDelayforGenerate seconds (10 * 3 =
    /// 30) before each later wave. With three groups, waves come at 0, 30 and 60 seconds.
    /// </summary>
    IEnumerator RocketsGroup() {
        while (true) {
            
            // While the launchers object is inactive no rockets fire, but the group still counts
            // toward noOfRocketsGroups.
            if (launchers.gameObject.activeSelf) {
                launchers.StartCoroutine("GenerateRockets");
            }

            noOfRocketsGroups -= 1;
            // Once the count reaches zero the coroutine is stopped, so the wait below is the last
            // thing it does.
            if (noOfRocketsGroups == 0) {
                StopCoroutine("RocketsGroup");
            }

            //Delay Rockets
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Restores the wave size after each wait, so every wave starts from 5 whatever value
            // GenerateRockets left in the field.
            launchers.no_ofGenerate = 5;
        }
    }

    private void Update()
    {        
        if (PlayAreaManager.gamestart) { 
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;
            

            //Win or Fail
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The booster check keeps this block from running again on every frame while the
                // booster object is active.
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // The boost lasts as long as the time already used, for example 60 - 45 = 15
                    // seconds. The play menu's timerSpeed is also set to 5 at this point.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // When time is up, the result depends only on the count reached.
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
            // InverseTransformPoint puts the pumpkin in the car's local space, where negative z is
            // behind the car. An active pumpkin more than relativePosZ (40) units back has been
            // passed, so a new one is spawned.
            if (relativePos.z < -relativePosZ && pumpkinObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
