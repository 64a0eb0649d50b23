/*
 * Runs a timed coin-collecting mission: the car's totalCoins must reach targetCoins before the
 * countdown ends. Awake writes the mission text, sets the countdown, sets up the magnet power-up
 * through the pool and the car, and starts rocket waves of six. Update runs only while
 * PlayAreaManager.gamestart is true. It redraws coin progress, starts a boost when the target is
 * met early, decides the final outcome at zero time, and respawns the magnet once the car has
 * passed it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission27 : MonoBehaviour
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
    public Transform magnetObject;
    Vector3 relativePos;

    [Header("CollectCoins")]
    public float targetCoins = 500;

    [Header("Timer")]
    public float targetTime = 50;

    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 3;
    public float relativePosZ = 40f;


    private void Awake()
    {
        //show Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        // The countdown starts at targetTime, which is 50 seconds by default.
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //PowerUp
        obstaclePooling.powerItem = 1;
        // The car's magnetTimer is set to 5 seconds and powerUpNo to 4.
        PlayAreaManager.instance.car.magnetTimer = 5f;
        PlayAreaManager.instance.car.powerUpNo = 4f;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //Launcher
        launchers.no_ofGenerate = 6;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 3f;
        StartCoroutine("RocketsGroup");

        //PlayMenu
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Example: 100 coins of 500 gives a fill of 0.2.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
    }

    /// <summary>
    /// Fires six-rocket waves at 0, 30 and 60 seconds, since 10 * 3 = 30 and noOfRocketsGroups is
    /// 3.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups -= 1;
            if (noOfRocketsGroups == 0)
            {
                // After the last wave the coroutine stops itself.
                StopCoroutine("RocketsGroup");
            }

            //Delay Rockets
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // no_ofGenerate is reset to 6 after each wait.
            launchers.no_ofGenerate = 6;
        }
    }

    private void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;


            //Win or Fail
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // Meeting the target with time left starts a boost. The booster check prevents
                // restarting it each frame. This branch leaves the rocket coroutines and the
                // launchers running.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // Example: 50 - 20 = 30, so the boost lasts the 30 seconds already used.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // At zero time the coin total alone decides between the complete panel and the
                // failed panel.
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

            //SpawnPowerUp
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(magnetObject.position);
            // The magnet is in the car's local space here, so z below -40 means it is more than 40
            // units behind the car.
            if (relativePos.z < -relativePosZ && magnetObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
