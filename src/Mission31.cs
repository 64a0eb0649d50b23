/*
 * Runs an untimed distance mission. Awake writes the mission text, turns the timer off, shows the
 * car's score against targetDistance, sets up a boost power-up on the obstacle pool and hides the
 * launchers object. Update runs while gamestart is set: it refreshes the counter and, once the
 * score reaches the target, stops the car and shows the completed panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission31 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("CarDistance")]
    public float targetDistance = 500;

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
        // Fill is score over target, so 250 of 500 gives 0.5. targetDistance must not be 0.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

        //ObstaclePooling
        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 5;
        PlayAreaManager.instance.car.powerUpNo = 1;
        obstaclePooling.StartCoroutine("PowerUpItem");

        // Rockets are disabled here through the manager's launchersObj.
        PlayAreaManager.instance.launchersObj.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

            // With no timer running, this component ends the mission only when the target is
            // reached, and it has no fail branch.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }
}
