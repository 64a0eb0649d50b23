/*
 * Runs an untimed distance mission without launchers. Awake shows the mission text and starts
 * power-ups with a boost timer of 5. Update tracks score against targetDistance until it is
 * reached, then stops the car and completes the mission once.
 */
using UnityEngine;
using RVP;
public class Mission5 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("CarDistance")]
    public float targetDistance = 500;
    /// <summary>
    /// Needs PlayAreaManager.instance and ExistingDBScript.Instance to be ready before Awake runs.
    /// </summary>
    private void Awake()
    {


        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        obstaclePooling.powerItem = 0;
        PlayAreaManager.instance.car.boostTimer = 5f;
        PlayAreaManager.instance.car.powerUpNo = 2;
        obstaclePooling.StartCoroutine("PowerUpItem");
        PlayAreaManager.instance.playMenu.isTimer = false;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        // Float division: a score of 100 against 500 fills 0.2 of the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.score / targetDistance);
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.score / targetDistance);
            // gamestart is cleared here, so StopPlayerCar and CompletedMission are not repeated on
            // the next frame.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
        }
    }
}
