/*
 * Runs a timed mission that counts totalDiamonds against targetJems. Awake shows the mission text
 * on the three panels and sets a countdown of targetTime. It starts the power-up routine on
 * obstaclePooling with a one-second powerTimer and starts rocket generation on launchers. Update
 * works only while PlayAreaManager.gamestart is set. It refreshes the counter, boosts the car when
 * enough diamonds are held with time left, and decides the result at zero time. It spawns
 * power-ups once the active shield falls far behind the car.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mission56 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 56;
   
    private string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    private Vector3 relativePos;
    [Header("Launcher")]
    public Launchers launchers;
    [Header("CollectJems")]
    public float targetJems = 12f;
    [Header("Timer")]
    public float targetTime = 150f;
    public float relativePosZ=132f;
    
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        obstaclePooling.powerItem = 7;
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 1f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.timeDelayforGenerate = 15f;
        launchers.StartCoroutine("GenerateRockets");
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
        .instance.car.totalDiamonds.ToString() + "/" + targetJems.ToString();
        // Float division: 6 of 12 diamonds sets the bar to 0.5.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalDiamonds / targetJems;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
                    .instance.car.totalDiamonds.ToString() + "/" + targetJems.ToString();
                    PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalDiamonds / targetJems;
            if(PlayAreaManager.instance.playMenu.timerCounter > 0f ){
                if(PlayAreaManager.instance.car.totalDiamonds >= targetJems && 
                                        !PlayAreaManager.instance.car.booster.activeSelf){
                // StopAllCoroutines affects only coroutines started on this component; the
                // power-up and rocket routines run on obstaclePooling and launchers.
                StopAllCoroutines();
                PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                // With targetTime 150 and 100 seconds left, boostTimer is 50, the time spent so
                // far.
                PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter; 
                PlayAreaManager.instance.car.BoostCar();
            }
            }
            else if (PlayAreaManager.instance.car.totalDiamonds >= targetJems)
            {
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
            else
            {
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.failedPanel.FailedMission();
            }
            // Shield point in the car's local frame. A z of -140, below -132, calls SpawnPowerUps
            // on each such frame while the shield is active.
            relativePos = PlayAreaManager
                         .instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                    obstaclePooling.SpawnPowerUps();
            }
            

        }

    }
}
