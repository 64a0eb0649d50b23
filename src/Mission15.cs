/*
 * Runs an untimed distance mission. Awake posts the mission text, turns the countdown display off,
 * sets the car's boostTimer and powerUpNo, and starts the power-up and rocket coroutines. While
 * gamestart is set, each Update shows car.score against targetDistance. Once the score reaches the
 * target, Update stops the car and opens the complete panel. No failure outcome is checked here.
 */
using UnityEngine;

// Mission 30 Distance Driven
public class Mission15 : MonoBehaviour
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
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 4;
        PlayAreaManager.instance.car.powerUpNo = 3;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.timeDelayforGenerate = 15;
        launchers.StartCoroutine("GenerateRockets");
        // isTimer is false and timerCounter is never set, unlike the timed missions.
        PlayAreaManager.instance.playMenu.isTimer = false;      
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/"+targetDistance.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

    }
    void Update()
    {
        if(PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/"+targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;     
            // A score equal to the target passes; clearing gamestart afterwards keeps this block
            // from running on later frames.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }
}
