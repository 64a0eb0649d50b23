/*
 * Runs a timed shield-collection mission, following the same flow as Mission8 but with
 * obstaclePooling's powerTimer set to 4. Awake writes the mission text, starts the timer at
 * targetTime and starts the PowerUpItem coroutine on obstaclePooling. Update tracks shields
 * against targetJems, boosts the car if the target is met while time remains, and completes or
 * fails the mission when the counter reaches zero. It also spawns power-ups again when the shield
 * falls far behind.
 */
using UnityEngine;

public class Mission9 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("CollectJems")]
    public float targetJems = 2f;
    public Transform shieldObject;
    Vector3 relativePos;

    [Header("Timer")]
    public float targetTime = 50f;
    public float relativePosZ = 40f;

    private void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        obstaclePooling.powerItem = 3;

        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 4f;
        obstaclePooling.StartCoroutine("PowerUpItem");

        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
        // The starting fill is the shield count divided by the target; with targetJems 2 and no
        // shields yet, it is 0.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/" + targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // Runs only while the booster is off, so the boost is not restarted during a
                // boost.
                if (PlayAreaManager.instance.car.totalShield >= targetJems && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // For example, targetTime 50 with 10 left on the counter gives a boostTimer of
                    // 40.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // Once time is up, reaching targetJems decides between the complete panel and the
                // failed panel.
                if (PlayAreaManager.instance.car.totalShield >= targetJems)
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

            // The shield's position in the car's local space shows whether it is more than
            // relativePosZ behind while still active.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
