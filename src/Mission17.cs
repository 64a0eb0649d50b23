/*
 * Runs a distance mission: Awake writes the mission text to the play, pause and failed panels,
 * sets the power-up item, boost timer and spin count, configures the shared launchers and starts a
 * coroutine that fires a set number of rocket groups. Update then shows the car's score against
 * targetDistance on the HUD and ends the run once the score reaches it. State is shared through
 * the PlayAreaManager and ExistingDBScript singletons, which must already exist when Awake runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Mission17 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;


    [Header("CarDistance")]
    public float targetDistance = 500f;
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

        //powerUp Always shield
        obstaclePooling.powerItem = 0;

        //boostTimer
        PlayAreaManager.instance.car.boostTimer = 4;

        //powerNo for spin car
        PlayAreaManager.instance.car.powerUpNo = 3;

        //actived powerUp items
        obstaclePooling.StartCoroutine("PowerUpItem");

        //launch rockets
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;


        // Started by name so that the StopCoroutine call with the same name inside RocketsGroup
        // can reach it, because Unity stops coroutines by string only if they were started by
        // string.
        StartCoroutine("RocketsGroup");

        //set target text
        PlayAreaManager.instance.playMenu.isTimer = false;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;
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
            // With the defaults the pause between groups is 10 * 3 = 30 seconds, so three groups
            // start at about 0, 30 and 60 seconds, and the counter reaches zero after the third
            // launch.
            yield return new WaitForSeconds(waitRocketsTime* launchers.timeDelayforGenerate);
            launchers.no_ofGenerate = 5;
            
        }
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Targets mission
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;


            //Final mission game
            if (PlayAreaManager.instance.car.score >= targetDistance )
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                // Clearing gamestart makes this block run only once, so the completion panel is
                // not triggered again on later frames.
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }

        }
    }
}
