/*
 * Drives a timed shield-collection mission under rocket fire. Awake shows the text, starts the
 * countdown and has obstaclePooling spawn shield items. It also sets the launcher to 5 rockets per
 * group with a 2 indicator wait and a 3 generate delay, then starts RocketsGroup. RocketsGroup
 * starts a group of rockets, counts noOfRocketsGroups down and waits before the next group. Update
 * shows totalShield against targetJems, boosts the car when the target is met with time left, and
 * ends as complete or failed at time out. A shield item that is passed while still active is
 * respawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission41 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;
    public Transform shieldObject;
    Vector3 relativePos;

    [Header("CollectJems")]
    public float targetJems = 2f;

    [Header("Timer")]
    public float targetTime = 50f;
    public float relativePosZ = 40f; 

    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 3;

    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        obstaclePooling.powerItem = 3; //ShieldItem

        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 2;
        obstaclePooling.StartCoroutine("PowerUpItem");

        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;

        StartCoroutine("RocketsGroup");
        PlayAreaManager.instance.playMenu.isTimer = true;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
    }

    /// <summary>
    /// Started from Awake on this component, so the StopAllCoroutines call in Update ends it once
    /// the target is met.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");

            noOfRocketsGroups--;

            // With the default of 3, this check is met right after the third group is started.
            if (noOfRocketsGroups == 0)
            {
                StopCoroutine("RocketsGroup");
            }
            // The gap between groups is waitRocketsTime times timeDelayforGenerate: 10 * 3 = 30
            // seconds with the values set in Awake.
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // no_ofGenerate is set back to 5, so the next group gets the same rocket count as the
            // first.
            launchers.no_ofGenerate = 5;
        }
    }


    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
            // Float division: 1 shield of 2 gives a fill of 0.5. targetJems must stay above zero.
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalShield >= targetJems && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    // Ends RocketsGroup on this component, so no new rocket groups start during
                    // the boost.
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // Example: with targetTime 50 and 26 seconds left, the car boosts for 24.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }

            else
            {
                if (PlayAreaManager.instance.car.totalShield >= targetJems)
                {
                    // gamestart is cleared before the panel call, so Update reaches this end check
                    // only once.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }

                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }


            // Negative local z is behind the car; an active shield more than relativePosZ back was
            // not taken and is spawned again.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
