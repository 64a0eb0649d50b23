/*
 * Runs a distance mission: on load it shows the mission text on the play, pause and failed panels,
 * hides the timer and the rocket launchers, and each frame while the game runs it draws the car's
 * score against targetDistance, ending the run with a completion once the score reaches it.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;

public class Mission1 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("CarDistance")]
    public float targetDistance = 500;

    
    [Header("Time")]
    public float targetTime = 120;

    

    private void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(missionNo, PlayerPrefs.GetInt("Mission"));
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.isTimer = false;

        // The text reads score/target and the bar is their ratio; a score of 250 against 500 shows
        // "250/500" and fills the bar halfway.
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.score.ToString() + "/" + targetDistance.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.score / targetDistance;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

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
                // Clearing gamestart stops this Update from firing the completion again on later
                // frames.
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();

            }
        }

    }
}
