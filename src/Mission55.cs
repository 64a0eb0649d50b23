/*
 * Runs an untimed distance mission. Awake shows the mission text, turns the timer display off,
 * starts the power-up routine on obstaclePooling and begins RocketsGroup, which sends rocket waves
 * through launchers. Update works only while PlayAreaManager.gamestart is set: it refreshes the
 * score against targetDistance and, once the target is reached, stops the car and completes the
 * mission. This class has no failure branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Mission55 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 55;
    private string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    [Header("CarDistance")]
    public float targetDistance = 1200f;

    public float waitRocketsTime = 7f;
    /// <summary>
    /// Counts down as groups launch. With 7, the seventh pass brings it to 0, so seven groups are
    /// sent. A start value of 0 or below never equals 0 after decrementing, so this check never
    /// stops the loop.
    /// </summary>
    public int noOfRocketsGroups=7;

    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 4f;
        PlayAreaManager.instance.car.powerUpNo = 3f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.no_ofGenerate = 4;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate=2f;
        StartCoroutine("RocketsGroup");
        PlayAreaManager.instance.playMenu.isTimer = false;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
        .instance.car.score.ToString() + "/" + targetDistance.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.score / targetDistance;
    }

    /// <summary>
    /// Each pass starts GenerateRockets on launchers, then waits waitRocketsTime times
    /// timeDelayforGenerate. That is 7 × 2 = 14 seconds by default, and timeDelayforGenerate is
    /// read anew each pass. It then restores no_ofGenerate to 4 so every group starts from the same
    /// count.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while(true){
        launchers.StartCoroutine("GenerateRockets");
        noOfRocketsGroups--;
        if(noOfRocketsGroups == 0){
            StopCoroutine("RocketsGroup");
        }
        yield return new WaitForSeconds(waitRocketsTime*launchers.timeDelayforGenerate);
        launchers.no_ofGenerate = 4;

        }
    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
            {
                PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
                .instance.car.score.ToString() + "/" + targetDistance.ToString();
                PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                PlayAreaManager.instance.car.score / targetDistance;
                // StopPlayerCar runs before gamestart is cleared, and clearing gamestart keeps the
                // completion from repeating on later frames.
                if (PlayAreaManager.instance.car.score >= targetDistance)
                {
                    PlayAreaManager.instance.car.StopPlayerCar();
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                
            }

        }
}
