/*
 * Runs a distance mission. Awake writes the mission text, turns off the launchers and starts
 * power-up spawning. Update then shows the car's score against targetDistance and completes the
 * mission once the score reaches it.
 */
using UnityEngine;

public class Mission7 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("CarDistance")]
    public float targetDistance = 500f;

    private void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        obstaclePooling.powerItem = 0;

        PlayAreaManager.instance.car.boostTimer = 5f;
        PlayAreaManager.instance.car.powerUpNo = 2f;
        // The coroutine is started by name on obstaclePooling, so it runs on that component after
        // powerItem and the car values above are set.
        obstaclePooling.StartCoroutine("PowerUpItem");

        PlayAreaManager.instance.playMenu.isTimer = false;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        // Progress is the score divided by the target; for example, 250 of 500 gives 0.5.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;
            // Clearing gamestart makes the completion happen only once.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }
}
