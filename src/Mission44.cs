/*
 * Sets up an untimed distance mission under rocket fire. Awake shows the mission text, turns the
 * countdown off and has obstaclePooling spawn one boost item, with the car's boost time set to 8.
 * It also sets the launcher to 5 rockets per group and starts RocketsGroup. RocketsGroup starts
 * rocket groups spaced waitRocketsTime * timeDelayforGenerate apart while counting
 * noOfRocketsGroups down. While gamestart holds, Update shows "score/targetDistance". Once the
 * score reaches the target, it stops the car and opens the complete panel; this class has no
 * failure branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Mission44 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;

    [Header("CarDistance")]
    public float targetDistance = 500;

    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 3; 

    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.isTimer = false;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        // Example: a score of 100 against 500 gives a fill of 0.2.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

        obstaclePooling.powerItem = 0; //BoostItem

        PlayAreaManager.instance.car.boostTimer = 8;

        PlayAreaManager.instance.car.powerUpNo = 1;
        obstaclePooling.StartCoroutine("PowerUpItem");

        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;

        StartCoroutine("RocketsGroup");

    }

    /// <summary>
    /// Started from Awake on this component, so it keeps running alongside Update until it is
    /// stopped.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups--;

            // With the default of 3, this check is met right after the third group is started.
            if(noOfRocketsGroups == 0)
            {
                StopCoroutine("RocketsGroup");
            }
            // The wait between groups is 10 * 3 = 30 seconds with the values set in Awake.
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
                // no_ofGenerate is set back to 5 so every group uses the same rocket count.
                launchers.no_ofGenerate = 5;
        }    
    }


    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

            // The car is stopped and gamestart cleared before the complete panel opens, so this
            // check runs once.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }

        }
    }
}
