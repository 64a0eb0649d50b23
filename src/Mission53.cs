/*
 * Runs a timed coin mission. Awake fetches the mission text by missionNo and shows it on the play,
 * pause and failed panels. It also sets the countdown and progress display, hides the launchers
 * and starts the power-up routine on obstaclePooling. Update acts only while
 * PlayAreaManager.gamestart is set. It refreshes the coin counter and boosts the car once
 * targetCoins is reached with time left. When the timer reaches zero it completes or fails the
 * mission by the coin total, and it spawns power-ups when the shield falls far behind the car.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mission53 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 53;
   
    private string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    private Vector3 relativePos;
    [Header("CollectCoins")]
    public float targetCoins = 600f;
    [Header("Timer")]
    public float targetTime = 70f;
    /// <summary>
    /// Local-space distance behind the car that the shield must pass before SpawnPowerUps is
    /// called.
    /// </summary>
    public float relativePosZ=132f;
    
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
        .instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // targetCoins is a float, so this divides as floating point: 300 of 600 fills half the
        // bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalCoins / targetCoins;
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 5f;
        PlayAreaManager.instance.car.powerUpNo = 3f;
        // Started through obstaclePooling, so the routine runs on that component and
        // StopAllCoroutines in this class does not halt it.
        obstaclePooling.StartCoroutine("PowerUpItem"); 
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
                    .instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
                    PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalCoins / targetCoins;
            if(PlayAreaManager.instance.playMenu.timerCounter > 0f ){
                // The booster check keeps this branch from firing again on frames while the
                // booster object is active.
                if(PlayAreaManager.instance.car.totalCoins >= targetCoins && 
                                        !PlayAreaManager.instance.car.booster.activeSelf){
                StopAllCoroutines();
                PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                // Boost length equals the time used so far: with targetTime 70 and 30 seconds
                // left, boostTimer is 40.
                PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter; 
                PlayAreaManager.instance.car.BoostCar();
            }
            }
            else if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
            {
                // Clearing gamestart makes later frames skip the whole block, so the result panel
                // is shown once.
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
            else
            {
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.failedPanel.FailedMission();
            }
            // InverseTransformPoint puts the shield in the car's frame, where negative z is
            // behind, so a z of -140 with an active shield calls SpawnPowerUps on every such
            // frame.
            relativePos = PlayAreaManager
                         .instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                    obstaclePooling.SpawnPowerUps();
            }
            

        }

    }
}
