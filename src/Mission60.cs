/*
 * Runs a timed boss mission. A boss is spawned ahead of the player's car, its life is shown on the
 * play menu, and the run ends when the play menu's timer reaches zero. Awake sets the mission
 * text, the timer and the bomb power-up timing, and then Start spawns the boss. Update does all
 * its work only while PlayAreaManager.gamestart is true. If the boss is killed early it blasts,
 * and two seconds later Boost restarts the timer faster and boosts the car. When the timer ends,
 * the mission is completed if the boss's life is 0 and failed otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission60 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("Boss")]
    public GameObject boss;
    public Boss bossScript;
    public float fillAmount;
    Image bossLifeFill;

    [Header("CoinPooling")]
    public CoinPooling coinPooling;

    [Header("BombPickUp")]
    public Transform bombObject;
    Vector3 relativePos;

    [Header("CraneObjects")]
    public GameObject[] cranesObj;

    public float posFromPlayer = 175;
    public float posYFixed = 5.1f;
    public int lossLifeAmount = 34;
    public float speedLifeDecrease = 10f;

    [Header("Timer")]
    public float targetTime = 50f;
    public float pickBombTimer = 1f;
    public float relativePosZ = 40f;

    private void Awake()
    {
        foreach (var items in cranesObj)
        {
            items.SetActive(false);
        }

        // Column 1 of a Mission_Info row is MissionMessage.
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;
        coinPooling.powerTimer = pickBombTimer;
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 1;
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        // Cached so that Update animates the same Image that was just set to full.
        bossLifeFill = PlayAreaManager.instance.playMenu.targetFillAmount;
    }

    void Start()
    {
        Vector3 bossPos = PlayAreaManager.instance.car.transform.localPosition;
        // The boss appears posFromPlayer units ahead of the car along z, at height posYFixed
        // whatever the car's own height.
        bossPos.z += posFromPlayer;
        bossPos.y = posYFixed;
        GameObject bossObject = Instantiate(boss, bossPos, Quaternion.identity);
        bossScript = bossObject.GetComponent<Boss>();
        PlayAreaManager.instance.car.boss = bossScript;

        PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";
        PlayAreaManager.instance.car.playerRocket.lossLife = lossLifeAmount;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            if (bossScript.isRunning)
            {
                PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";
            }
            // Boss life is read on a scale of 100, and Lerp closes a Time.deltaTime *
            // speedLifeDecrease share of the gap each frame. For example, life 40 gives 0.4, so a
            // bar at 0.6 with a factor of 0.2 moves to 0.56.
            fillAmount = bossScript.bossLife / 100f;
            bossLifeFill.fillAmount = Mathf.Lerp(bossLifeFill.fillAmount, fillAmount, Time.deltaTime * speedLifeDecrease);

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // Clearing isRunning makes this block run only once. It also waits while the car's
                // booster is active.
                if (fillAmount <= 0 && !PlayAreaManager.instance.car.booster.activeSelf && bossScript.isRunning)
                {
                    bossScript.gameObject.layer = 10;
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    bossScript.Blast();
                    PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :0/100";
                    PlayAreaManager.instance.playMenu.isRunningTimer = false;
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = false;
                    // Boost is called two seconds after the blast, while the timer is paused.
                    Invoke("Boost", 2);

                    if (Leaderboard.Instance != null)
                    {
                        Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_8, 8, 1f);
                        Leaderboard.Instance.unlockAchievement(Leaderboard.Instance.TEST_Achivment_10);
                    }
                }
            }
            else
            {
                // Reached when the counter is no longer above 0. Clearing gamestart stops Update
                // from ending the mission again.
                if (fillAmount <= 0)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }

            // A local z below -relativePosZ means the bomb is that far behind the car while still
            // active, so the power-ups are spawned again.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(bombObject.position);
            if (relativePos.z < -relativePosZ && bombObject.gameObject.activeSelf)
            {
                coinPooling.SpawnPowerUps();
            }
        }
    }

    void Boost()
    {
        PlayAreaManager.instance.playMenu.isRunningTimer = true;
        PlayAreaManager.instance.playMenu.timerSpeed = 5f;
        PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = true;
        // For example, targetTime 50 with 20 left on the counter gives a boostTimer of 30.
        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
        PlayAreaManager.instance.car.BoostCar();
    }
}
