/*
 * Runs a timed boss mission. Awake shows the mission text, starts the play-menu timer at
 * targetTime and hides the launchers, and Start spawns the boss ahead of the car and hands it to
 * the car and its rocket. Each frame while the game runs, Update eases the boss-life bar toward
 * the boss's life out of 100. It plays the kill sequence once when that life reaches zero and
 * decides success or failure when the timer runs out. It also respawns the bomb pick-up through
 * coinPooling when the bomb falls behind the car.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;
using UnityEngine.UI;

public class Mission10 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("Boss")]
    public GameObject boss;
    public Boss bossScript;
    public float fillAmount;
    private Image bossLifeFill;

    [Header("CoinPooling")]
    public CoinPooling coinPooling;

    [Header("BombPickUp")]
    public Transform bombObject;
    private Vector3 relativePos;
    public float posFromPlayer = 175;
    public float posYFixed = 5.1f;
    public int lossLifeAmount = 34;
    public float speedLifeDecrease = 10;
    


    [Header("Timer")]
    public float targetTime = 50;
    public float pickBombTimer = 1;
    public float relativePosZ = 40;

    private void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;

        coinPooling.powerTimer = pickBombTimer;

        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 1;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        // The play menu's target bar is reused as the boss-life bar, and it starts full at 1.
        bossLifeFill = PlayAreaManager.instance.playMenu.targetFillAmount;
    }

    private void Start()
    {

        Vector3 pos = PlayAreaManager.instance.car.transform.localPosition;
        // The boss is placed posFromPlayer units ahead of the car on z, at the fixed height
        // posYFixed.
        pos.z += posFromPlayer;
        pos.y = posYFixed;
        GameObject bossObject= Instantiate(boss,pos,Quaternion.identity);
        
        
        

        bossScript = bossObject.GetComponent<Boss>();
        PlayAreaManager.instance.car.boss = bossScript;
        PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :"+bossScript.bossLife.ToString() + "/100" ;

        PlayAreaManager.instance.car.playerRocket.lossLife = lossLifeAmount;
    }


    private void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            if (bossScript.isRunning)
            {
                PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife.ToString() + "/100";
            }

            fillAmount = bossScript.bossLife / 100f;
            // Lerp closes deltaTime*speedLifeDecrease of the gap each frame; at 60 fps with 10
            // that is about a sixth, so a drop in life animates instead of jumping.
            bossLifeFill.fillAmount = Mathf.Lerp(bossLifeFill.fillAmount, fillAmount, Time.deltaTime * speedLifeDecrease);

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // isRunning is cleared straight away below, so this kill sequence runs only once,
                // and it also waits while the car's booster object is active.
                if (fillAmount <= 0 && !PlayAreaManager.instance.car.booster.activeSelf && bossScript.isRunning)
                {
                    bossScript.gameObject.layer = 10;
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    bossScript.Blast();

                    PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :0/100";
                    PlayAreaManager.instance.playMenu.isRunningTimer = false;
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.car.gameObject.GetComponent<SolidController>().AutoForward = false;

                    // The car stops auto-driving for two seconds while the boss blows up, and then
                    // Boost resumes it.
                    Invoke("Boost", 2f);

                    if (Leaderboard.Instance != null)
                    {
                        Leaderboard.Instance.unlockAchievement(Leaderboard.Instance.TEST_Achivment_7);
                        Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_8, 8, 1);
                    }

                }
            }
            else
            {
                // The result is decided only when the counter reaches zero: a dead boss completes
                // the mission, and a live one is halted and the mission fails.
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



            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(bombObject.position);
            // The bomb counts as missed once it is still active and more than relativePosZ units
            // behind the car in the car's local space.
            if (relativePos.z < -relativePosZ && bombObject.gameObject.activeSelf)
            {
                coinPooling.SpawnPowerUps();
            }

        }
    }


    private void Boost()
    {
        PlayAreaManager.instance.playMenu.isRunningTimer = true;
        PlayAreaManager.instance.playMenu.timerSpeed = 5f;
        PlayAreaManager.instance.car.gameObject.GetComponent<SolidController>().AutoForward = true;
        // The counter starts at targetTime and counts down, so this is the elapsed time; with
        // targetTime 50 and 30 left, boostTimer gets 20.
        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
        PlayAreaManager.instance.car.BoostCar();

    }
}
