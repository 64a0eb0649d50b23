/*
 * Runs a timed shield-collection mission under waves of rockets. Awake shows the mission text,
 * starts the timer and power-up coroutine, configures the launcher and starts RocketsGroup.
 * RocketsGroup fires a limited number of rocket groups spaced apart in time. While
 * PlayAreaManager.gamestart is true, Update redraws totalShield against targetJems and boosts the
 * car when the target is met in time. When the timer reaches zero it completes or fails the
 * mission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RVP; 
public class Mission47 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 47;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    public Transform shieldObject;
    Vector3 relativePos;
    [Header("CollectJems")]
    public float targetJems = 7;
    [Header("Timer")]
    public float targetTime = 100f;
    public float relativePosZ = 132f;
    /// <summary>
    /// Multiplied by launchers.timeDelayforGenerate to give the pause between rocket groups.
    /// </summary>
    public float waitRocketsTime = 8f;

    /// <summary>
    /// Counts down once per group; RocketsGroup stops itself when the count reaches 0.
    /// </summary>
    public int noOfRocketsGroups = 6;
    void Awake()
    {

        
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        obstaclePooling.powerItem = 3;
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 2f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 3f;
        StartCoroutine("RocketsGroup");
        PlayAreaManager.instance.playMenu.isTimer = true;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalShield / targetJems);
    }

    /// <summary>
    /// Each pass starts GenerateRockets on the launcher, then waits waitRocketsTime ×
    /// timeDelayforGenerate, which is 8 × 3 = 24 seconds with the defaults.
    /// </summary>
    IEnumerator RocketsGroup()
    {

        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;
            if (noOfRocketsGroups == 0)
            {
                // The current pass still reaches the yield, but the coroutine is not resumed. With
                // 6 groups, the last one starts 5 × 24 = 120 seconds after Awake.
                StopCoroutine("RocketsGroup");
            }
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Restores the per-group rocket count to the value set in Awake before the next group.
            launchers.no_ofGenerate = 5;


        }
    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalShield / targetJems);
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalShield >= targetJems)
                {
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        // Stops RocketsGroup, which runs on this component, so no further rocket
                        // groups start.
                        StopAllCoroutines();
                        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                        PlayAreaManager.instance.playMenu.timerSpeed = 5;
                        // Boost time equals the elapsed time: 100 minus 70 remaining gives 30.
                        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                        PlayAreaManager.instance.car.BoostCar();
                    }
                }
            }
            else
            {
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
            // This is the shield's offset in the car's frame. A z below -132 by default means it
            // is at least that far behind.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ)
            {
                if (shieldObject.gameObject.activeSelf)
                {
                    obstaclePooling.SpawnPowerUps();
                }
            }
        }
    }
}
