/*
 * Runs a timed mission to collect shield jems while rockets fire. Awake writes the mission text,
 * loads the countdown, sets the pooling to item 3 with a power timer of 2, passes targetJems to
 * the car as powerUpNo, configures the launchers and starts the rocket-group coroutine. Update
 * shows totalShield against targetJems and boosts the car once the target is met. It settles the
 * result when the countdown ends and respawns the shield if the shield is left behind.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Mission19 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;
    //JemShield
    public Transform shieldObject;
    private Vector3 relativePos;

    [Header("CollectJems")]
    public float targetJems = 2f;

    [Header("Timer")]
    public float targetTime = 50f;
    public float relativePosZ = 40;
    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 3;



    void Awake()
    {
        //message about levels
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        //set mission information
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //powerUp Always shield
        obstaclePooling.powerItem = 3;
        //powerNo for spin car
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        //actived powerUp items
        obstaclePooling.powerTimer = 2;
        obstaclePooling.StartCoroutine("PowerUpItem");

        //launch rockets
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;


        // Started by name so that the StopCoroutine call with the same name inside RocketsGroup
        // applies to it.
        StartCoroutine("RocketsGroup");

        //set target text
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
    }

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
            // Restores the rocket count to 5 before the next group, so every group is set up like
            // the first.
            launchers.no_ofGenerate = 5;

        }
    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Targets mission
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;

            //Final mission game
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {

                // Once the target is met with time left, the rockets stop: StopAllCoroutines ends
                // RocketsGroup, and the shared launchers object is disabled.
                if (PlayAreaManager.instance.car.totalShield >= targetJems && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    //disabled launchers
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    // For example, targetTime 50 and a timerCounter of 35 give a boostTimer of 15,
                    // the seconds already played.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                   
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
                    // Clearing gamestart before a panel is shown keeps either outcome from firing
                    // again on the next frame.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                   
                }


                
            }

            //shield
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            // Only an active shield that is more than relativePosZ units behind the car, such as z
            // = -50 against 40, triggers a respawn.
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }

        }
    }
}
