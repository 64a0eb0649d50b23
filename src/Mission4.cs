/*
 * Sets up an untimed distance mission. Awake shows the mission text, turns the countdown off,
 * hides the launchers and has obstaclePooling spawn one boost item, with the car's boost time set
 * to 5. While gamestart holds, Update shows "score/targetDistance". Once score reaches
 * targetDistance, it stops the car and opens the complete panel. This class has no failure branch.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mission4 : MonoBehaviour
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
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        obstaclePooling.powerItem = 0; //BoostItem
        PlayAreaManager.instance.car.boostTimer = 5f;

        PlayAreaManager.instance.car.powerUpNo = 1;
        obstaclePooling.StartCoroutine("PowerUpItem");

        PlayAreaManager.instance.playMenu.isTimer = false;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        // Example: a score of 250 against 500 gives "250/500" and a fill of 0.5.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;


    }

    void Update()
    {
        if(PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

            // The car is stopped before gamestart is cleared, and clearing gamestart keeps this
            // block from running again.
            if (PlayAreaManager.instance.car.score >= targetDistance)
            {
                PlayAreaManager.instance.car.StopPlayerCar();
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
            
        }
    }
}
