/*
 * Runs a timed coin-collection mission with the rocket launchers switched off. Awake shows the
 * mission text on three panels, starts a 60-second timer by default, and starts the power-up
 * coroutine on obstaclePooling with a magnet timer of 7. Update then keeps the coins/target
 * readout current while PlayAreaManager.gamestart holds. Reaching targetCoins early boosts the
 * car, and when the timer runs out totalCoins decides between the complete and failed panels.
 */
using UnityEngine;
using RVP;
public class Mission46 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    Vector3 relativePos;
    [Header("CollectCoins")]
    public float targetCoins = 500;
    [Header("Timer")]
    public float targetTime = 60f;
    public float relativePosZ = 132f;
    /// <summary>
    /// Depends on PlayAreaManager.instance and ExistingDBScript.Instance already being set when
    /// Awake runs.
    /// </summary>
    private void Awake()
    {

       
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        PlayAreaManager.instance.playMenu.isTimer = true;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Float division against targetCoins: 125 coins of 500 gives a fill of 0.25.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalCoins / targetCoins);
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 7;
        PlayAreaManager.instance.car.powerUpNo = 3;
        obstaclePooling.StartCoroutine("PowerUpItem");
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalCoins / targetCoins);
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
                {
                    // Skipped while the booster object is active, so the boost is not re-triggered
                    // every frame.
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        StopAllCoroutines();
                        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                        PlayAreaManager.instance.playMenu.timerSpeed = 5;
                        // The boost lasts as long as the mission has run so far: 60 minus 45
                        // remaining gives 15.
                        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                        PlayAreaManager.instance.car.BoostCar();
                    }
                }
            }
            else
            {
                // Time is up. Setting gamestart false ends further Update work, so the panel is
                // shown once.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }
            // InverseTransformPoint gives the shield's offset in the car's frame. A z below -132
            // by default means the shield is behind the car by more than that distance.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ)
            {
                if (shieldObject.gameObject.activeSelf)
                {
                    obstaclePooling.SpawnPowerUps();
                }
            }
        }
    }

}
