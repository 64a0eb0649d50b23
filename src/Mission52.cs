/*
 * Runs a timed shield-collection mission with a short burst of rocket waves. Awake shows the
 * mission text, starts the timer and power-up coroutine, configures the launcher, and starts
 * RocketsGroup for three groups by default. While PlayAreaManager.gamestart is true, Update shows
 * totalShield against targetJems and boosts the car once the target is met in time. At zero time
 * it completes or fails the mission based on the shield count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RVP;
public class Mission52 : MonoBehaviour
{

    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    public Transform shieldObject;
    Vector3 relativePos;
    [Header("CollectJems")]
    public float targetJems = 2;
    [Header("Timer")]
    public float targetTime = 50f;
    public float relativePosZ = 40f;
    /// <summary>
    /// Scaled by launchers.timeDelayforGenerate: 10 × 3 gives 30 seconds between groups.
    /// </summary>
    public float waitRocketsTime = 10f;

    /// <summary>
    /// Decremented once per group; RocketsGroup ends itself when the count hits 0.
    /// </summary>
    public int noOfRocketsGroups = 3;
    private void Awake()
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
        // Float division: 1 shield of 2 fills half the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalShield / targetJems);
    }


    IEnumerator RocketsGroup()
    {

        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;
            if (noOfRocketsGroups == 0)
            {
                // This pass still reaches the yield, but the coroutine does not resume, so groups
                // start at 0, 30 and 60 seconds after Awake.
                StopCoroutine("RocketsGroup");
            }
            yield return new WaitForSeconds(waitRocketsTime*launchers.timeDelayforGenerate );
            // Restores the per-group rocket count to Awake's value.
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
                    // An active booster skips this block, so the boost is not restarted every
                    // frame. RocketsGroup keeps running.
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        PlayAreaManager.instance.playMenu.timerSpeed = 5;
                        // 50 minus 20 remaining gives a boost of 30 seconds.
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
            // This is the shield in the car's frame. A z below -40 by default means it is more
            // than 40 units behind.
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
