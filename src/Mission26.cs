/*
 * Runs a timed shield-collecting mission: the player must gather targetJems shields within
 * targetTime seconds. The car's totalShield drives both the progress readout and the outcome.
 * Awake sets up the text, the countdown, the pool and the launchers and starts three rocket waves.
 * Each frame while gamestart is set, Update checks for an early success (which starts a boost),
 * then for completion or failure when time runs out, and respawns the shield once it is left
 * behind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission26 : MonoBehaviour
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
    public Transform shieldObject;
    Vector3 relativePos;

    [Header("CollectJems")]
    public float targetJems = 2;

    [Header("Timer")]
    public float targetTime = 50;

    public float relativePosZ = 40f;
    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 3;


    private void Awake()
    {
        //show Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        // Sets the countdown to 50 seconds. Update reads it against zero.
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //PowerUp
        obstaclePooling.powerItem = 3;
        // The car's powerUpNo is set to the same value as the shield target.
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 2f;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //Launcher
        launchers.no_ofGenerate = 4;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 3f;
        StartCoroutine("RocketsGroup");

        //PlayMenu
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
        // Example: with 1 of 2 shields collected the fill is 0.5.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
    }

    /// <summary>
    /// Three waves of 4 rockets each, spaced 10 * 3 = 30 seconds apart, at 0, 30 and 60 seconds.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups -= 1;
            if (noOfRocketsGroups == 0)
            {
                // Once the counter reaches zero the coroutine is stopped, and no further wave is
                // fired.
                StopCoroutine("RocketsGroup");
            }

            //Delay Rockets
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Restores the wave size before the next wave.
            launchers.no_ofGenerate = 4;
        }
    }

    private void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;


            //Win or Fail
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The target has been met with time left. The booster check stops this from
                // rerunning while the booster object is active.
                if (PlayAreaManager.instance.car.totalShield >= targetJems && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    // Stops the rocket waves and hides the launchers for the rest of the run.
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // Example: a 50 second target with 30 left gives a 20 second boost.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // When time runs out, having at least targetJems shields decides between
                // completion and failure.
                if (PlayAreaManager.instance.car.totalShield >= targetJems)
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
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            // Spawns a new shield once the active one is more than relativePosZ units behind the
            // car in the car's local space.
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
