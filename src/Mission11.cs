/*
 * Runs a distance mission with hazards and help. Awake selects power-up slot 0 on obstaclePooling
 * with a 5-second boost and power-up number 3, and it starts the one-shot power-up coroutine and
 * rocket launches with a 15-second delay. Update then tracks the score against targetDistance and
 * completes the mission when the score reaches it.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;

public class Mission11 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;

    [Header("CarDistance")]
    public float targetDistance = 500;
    private void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 5;
        PlayAreaManager.instance.car.powerUpNo = 3;
        // The coroutine is started by name, so the string must match the method name on
        // ObstaclePooling; it spawns the chosen power-up once, after its powerTimer delay.
        obstaclePooling.StartCoroutine("PowerUpItem");

        launchers.timeDelayforGenerate = 15;
        launchers.StartCoroutine("GenerateRockets");

        PlayAreaManager.instance.playMenu.isTimer = false;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                // Clearing gamestart keeps the completion from firing on later frames.
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();

            }
        }

    }
}
