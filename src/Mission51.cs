/*
 * Runs a timed pumpkin mission under rocket waves. Awake shows the mission text, starts the timer
 * and power-up coroutine with powerUpNo equal to targetPumpkins, configures the launcher and
 * starts RocketsGroup. While PlayAreaManager.gamestart is true, Update shows totalPumpkins against
 * targetPumpkins and boosts the car when the target is met in time. When the timer reaches zero,
 * it completes or fails the mission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RVP;
public class Mission51 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    public Transform pumpkinObject;
    /// <summary>
    /// The pumpkin's position in the car's local frame, refreshed on every Update.
    /// </summary>
    Vector3 relativePos;
    [Header("Destroy Pumpkins")]
    public float targetPumpkins = 5;
    [Header("Timer")]
    public float targetTime = 60f;
    /// <summary>
    /// How far, in the car's local units, the pumpkin may lag behind before power-ups spawn again.
    /// </summary>
    public float relativePosZ = 40f;
    public float waitRocketsTime = 10f;

    public int noOfRocketsGroups = 5;

    private void Awake()
    {

       
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        obstaclePooling.powerItem = 4;
        PlayAreaManager.instance.car.powerUpNo = targetPumpkins;
        obstaclePooling.powerTimer = 2f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate = 3f;
        StartCoroutine("RocketsGroup");
        PlayAreaManager.instance.playMenu.isTimer = true;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
        // Float division: 2 pumpkins of 5 fills 0.4 of the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalPumpkins / targetPumpkins);
    }

    /// <summary>
    /// Each pass fires a rocket group and waits 10 × 3 = 30 seconds with the defaults. The
    /// coroutine stops itself after the fifth group.
    /// </summary>
    IEnumerator RocketsGroup()
    {

        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;
            if (noOfRocketsGroups == 0)
            {
                // This pass still runs to the yield, but the coroutine is not resumed afterwards.
                StopCoroutine("RocketsGroup");
            }
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Puts the per-group rocket count back to Awake's value before the next group.
            launchers.no_ofGenerate = 5;


        }
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalPumpkins / targetPumpkins);
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins)
                {
                    // Only the timer speed and car boost change here; RocketsGroup and the
                    // launchers keep running. The booster check prevents re-triggering every
                    // frame.
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        PlayAreaManager.instance.playMenu.timerSpeed = 5;
                        // The elapsed time becomes the boost length: 60 minus 20 left gives 40.
                        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                        PlayAreaManager.instance.car.BoostCar();
                    }
                }
            }
            else
            {
                // Time is up. Clearing gamestart ends Update's work after this panel call.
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
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(pumpkinObject.position);
            if (relativePos.z < -relativePosZ)
            {
                if (pumpkinObject.gameObject.activeSelf)
                {
                    obstaclePooling.SpawnPowerUps();
                }
            }
        }
    }
}
