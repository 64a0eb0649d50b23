/*
 * Runs an untimed distance mission. Awake shows the mission text, turns the timer display off,
 * starts power-ups with a boost timer of 4, and starts RocketsGroup for up to 7 rocket groups.
 * While PlayAreaManager.gamestart is true, Update shows score against targetDistance. Once the
 * score reaches it, Update stops the car and completes the mission; there is no failure branch
 * here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RVP;
public class Mission48 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 48;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    [Header("CarDistance")]
    public float targetDistance =1000  ;
    public float waitRocketsTime = 7f;

    public int noOfRocketsGroups = 7;
    private void Awake()
    {

        
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;


        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 4f;
        PlayAreaManager.instance.car.powerUpNo = 3;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.no_ofGenerate = 4;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 2f;
        StartCoroutine("RocketsGroup");
        PlayAreaManager.instance.playMenu.isTimer = false;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        // Float division: a score of 250 against 1000 fills a quarter of the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.score / targetDistance);
    }

    /// <summary>
    /// With the defaults, groups start 7 × 2 = 14 seconds apart. The count drops on each pass and
    /// the coroutine stops itself at 0, so at most 7 groups start.
    /// </summary>
    IEnumerator RocketsGroup()
    {

        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;
            if (noOfRocketsGroups == 0)
            {
                StopCoroutine("RocketsGroup");
            }
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            launchers.no_ofGenerate = 4;


        }
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.score / targetDistance);
            // Clearing gamestart here means StopPlayerCar and CompletedMission run only once.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }

}
