/*
 * Runs a distance mission with no timer: success comes when the car's score reaches
 * targetDistance. Awake writes the mission text to the three panels, configures the pool and the
 * launchers, and starts the power-up coroutine and seven rocket waves. Update runs only while
 * PlayAreaManager.gamestart is true. It refreshes the progress bar and, on reaching the target,
 * stops the car, clears gamestart and shows the complete panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission25 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;
    //Script
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;

    [Header("CarDistance")]
    public float targetDistance = 500;
    public float waitRocketsTime = 7f;
    public int noOfRocketsGroups = 7;

    private void Awake()
    {
        //show Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        //PowerUp
        obstaclePooling.powerItem = 0;
        // The car's boostTimer is set to 4 seconds and powerUpNo to 3. powerTimer is not set here.
        PlayAreaManager.instance.car.boostTimer = 4f;
        PlayAreaManager.instance.car.powerUpNo = 3f;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //Launcher
        launchers.no_ofGenerate = 4;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 2f;
        StartCoroutine("RocketsGroup");

        //PlayMenu
        PlayAreaManager.instance.playMenu.isTimer = false;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        // Both values are floats, so a score of 125 shows a fill of 125 / 500 = 0.25.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;
    }

    /// <summary>
    /// The waves are 7 * 2 = 14 seconds apart. Seven groups fire at 0, 14, 28 and so on up to 84
    /// seconds.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups -= 1;
            if (noOfRocketsGroups == 0)
            {
                StopCoroutine("RocketsGroup");
            }

            //Delay Rockets
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Each wave after the first starts from 4 rockets again.
            launchers.no_ofGenerate = 4;
        }
    }

    private void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

            //Win
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                // Clearing gamestart stops Update from running this block again on the next frame.
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }
}
