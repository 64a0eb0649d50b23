/*
 * Runs an untimed distance mission with rocket waves. Awake writes the mission text, turns the
 * timer off, shows score against targetDistance and sets up a boost power-up on the obstacle pool.
 * It then configures the launcher and starts RocketsGroup, which launches a set number of rocket
 * groups spaced waitRocketsTime * timeDelayforGenerate seconds apart. Update refreshes the counter
 * while gamestart holds. Once the score reaches the target, it stops the car and shows the
 * completed panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission36 : MonoBehaviour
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

    /// <summary>
    /// The pause between groups is this value times timeDelayforGenerate, so 10 * 3 = 30 seconds
    /// with Awake's values.
    /// </summary>
    public float waitRocketsTime = 10f;
    /// <summary>
    /// Decremented once per group, and the stop is requested when it equals 0, so a start of 0 or
    /// less never triggers it.
    /// </summary>
    public int noOfRocketsGroups = 3;

    void Awake()
    {
        //Mission Compleat Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);   //1 == Mode
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        // Mission Obstacle Message
        //Timer
        PlayAreaManager.instance.playMenu.isTimer = false;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

        //ObstaclePooling
        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 5;
        PlayAreaManager.instance.car.powerUpNo = 1;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //rockets
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;
        // Launcher fields are set first because RocketsGroup launches its first group before any
        // yield.
        StartCoroutine("RocketsGroup");
    }
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;
            // With the default of 3, the counter hits 0 on the third pass, right after the third
            // launch.
            if (noOfRocketsGroups == 0)
                StopCoroutine("RocketsGroup");
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Puts the per-group rocket count back to 5 before the next group starts.
            launchers.no_ofGenerate = 5;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString()
                     + "/" + targetDistance.ToString();
            // Fill is score over target, e.g. 400 of 500 gives 0.8.
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

            // No timer runs, so reaching the distance is the only outcome this component handles.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }
}
