/*
 * Drives the player car's game state. FixedUpdate scores distance and drags the back line, magnet
 * and launchers along with the car. Collisions and triggers go either to pickups or to
 * CollidedWithSomething, which ends the run. Respawn restores the car and starts a blink that,
 * through ShaderDisable and enableMesh, re-enables collisions and restarts the boss attack.
 * isCollide, GameOverMode and PlayAreaManager.gamestart together gate hits, while powerUpNo counts
 * how many more power-up spawns finished pickups may request from obstaclePooling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.HighroadEngine;

public class PlayerCar : MonoBehaviour
{
    public float backLinePosZ = 50f;
    public float launcherPosZ = 100f;
    /// <summary>
    /// Assigned in Awake, so it holds whichever car woke last.
    /// </summary>
    public static PlayerCar instance;
    private SolidController solidController;
    public GameObject blast;

    public Rigidbody rb;
    public float yPosition;

    [Header ("GameObject")]
    private GameObject backLine;
    private GameObject launchers;
    public GameObject magnet;
    public GameObject booster;

    [Header ("PowerUps")]
    public float boostValue = 2;
    public float boostTimer = 4f;
    public float magnetTimer = 5;
    /// <summary>
    /// Decremented when a pickup or timed power-up ends, and another PowerUpItem is requested while
    /// it stays above zero. Starting from 3, the steps 3 to 2 and 2 to 1 request spawns, and 1 to 0
    /// stops.
    /// </summary>
    public float powerUpNo = 1;
    public int boostForce = 1000;

    [Header ("ParticleSystem")]
    public ParticleSystem particleBoost;

    [Header ("Mesh")]
    public MeshRenderer[] meshRenderers;
    public Material defaultMat;
    public Material transparentMat;

    [Header ("total")]
    public int totalCoins;
    public float totalPumpkins;
    public float totalShield;
    public int totalFuelTanks;
    public int totalMagnets;
    public int totalBoosters;
    public int totalDiamonds;
    public int totalHearts;

    // Score
    [Header("Score")]
    public float Speed;
    public int score;
    private bool GameOverMode = false;
    private float scoreDistance;

    // Collision object

    [Header ("CollisionList")]
    private bool isListCollideRunning;
    /// <summary>
    /// False during the boost and the respawn blinking, when OnCollisionEnter ignores every hit;
    /// enableMesh sets it back.
    /// </summary>
    private bool isCollide = true;
    /// <summary>
    /// Holds obstacles and bombs hit this run; ActiveCollideObject clears their split pieces oldest
    /// first after respawn.
    /// </summary>
    public List<GameObject> collideObject = new List<GameObject>();
    private MeshSplit rocketSplit;
    public ParticleSystem rocketParticle;

    private Vector3 carPos;

    [Header ("BossAttack")]
    public Transform rocketPos;
    public GameObject rocketAttack;
    public Boss boss;
    public PlayerRocket playerRocket;
    private bool isLaserAttack = false;

    [Header ("Emoji")]
    public Transform emojiPosition;
    public GameObject[] emojis;

    [Header ("Particle")]
    public Transform particlePosition;
    public GameObject[] particles;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Find Component
        solidController = GetComponent<SolidController>();
        // The back line and launchers come from PlayAreaManager, so its instance must exist before
        // this Start runs.
        backLine = PlayAreaManager.instance.backLineObj;
        launchers = PlayAreaManager.instance.launchersObj;
    }

    void FixedUpdate()
    {
        if (PlayAreaManager.gamestart)
        {
            UpdateScores();

            if (!GameOverMode)
            {
                // Converts m/s to km/h and truncates to a whole number, so 20 m/s gives 72.
                Speed = (int)(rb.velocity.magnitude * 3.6f);
                carPos = transform.position;

                // Keeps the back line no more than backLinePosZ behind the car. With the car at z
                // 200 and the line at 100, 150 < 200, so the line jumps to z 150.
                if (backLine.transform.localPosition.z + backLinePosZ < carPos.z)
                {
                    carPos.z -= backLinePosZ;
                    backLine.transform.position = new Vector3(0,0,carPos.z);
                }

                if (magnet.activeSelf)
                {
                    // The magnet is unparented while active, so it is moved here on each physics
                    // step.
                    magnet.transform.position = this.transform.position;
                }

                if (launchers.activeSelf)
                {
                    launchers.transform.position = new Vector3(0, 0, this.transform.position.z+launcherPosZ);
                }
            }
        }

    }
    private void UpdateScores()
    {
        // Gives one score point per 8 units of z, truncated, so z 100 gives 12.
        scoreDistance = transform.position.z / 8;
        score = (int)scoreDistance;
    }
    // Collision with Obstacle

    void OnCollisionEnter(Collision collision)
    {
        if (isCollide && PlayAreaManager.gamestart)
        {
            // Obstacles and walls split any MeshSplit in their children and end the run.
            if (collision.gameObject.tag == "Obstacle" || collision.gameObject.tag == "Wall")
            {
                // Walls are not queued, so only obstacles get their split pieces cleared later.
                if(collision.gameObject.tag != "Wall")
                {
                    collideObject.Add(collision.gameObject);
                }

                if(collision.gameObject.GetComponentInChildren<MeshSplit>())
                {
                    GameObject childern = collision.gameObject.GetComponentInChildren<MeshSplit>().gameObject;
                    childern.GetComponentInChildren<MeshSplit>().Split();
                }

                CollidedWithSomething();
            }
            else if (collision.gameObject.tag == "Bomb")
            {
                // Bombs are queued like obstacles and also spawn a blast at the hit object's x and
                // z, at a fixed height of 0.02.
                collideObject.Add(collision.gameObject);
                if(collision.gameObject.GetComponentInChildren<MeshSplit>())
                {
                    Instantiate(blast, new Vector3(collision.transform.position.x,0.02f, collision.transform.position.z), collision.transform.rotation);
                    GameObject childern=collision.gameObject.GetComponentInChildren<MeshSplit>().gameObject;
                    childern.GetComponentInChildren<MeshSplit>().Split();
                }

                CollidedWithSomething();
            }
            else if (collision.gameObject.tag == "Rocket")
            {

                if(collision.gameObject.GetComponentInChildren<MeshSplit>())
                {
                    // Turns off the rocket's Rocket and animation behaviours before splitting,
                    // then hides its particle and schedules DespawnRocket.
                    collision.gameObject.GetComponentInParent<Rocket>().enabled = false;
                    collision.gameObject.GetComponent<VisCircle.PowerUpAnimation>().enabled = false;
                    Instantiate(blast, new Vector3(collision.transform.position.x,0.02f, collision.transform.position.z), collision.transform.rotation);
                    rocketSplit = collision.gameObject.GetComponentInChildren<MeshSplit>();
                    rocketSplit.Split();
                    rocketParticle = rocketSplit.transform.parent.GetComponentInChildren<ParticleSystem>();
                    rocketParticle.gameObject.SetActive(false);
                    StartCoroutine("DespawnRocket");
                }
                CollidedWithSomething();
            }
        }
    }
    /// <summary>
    /// Two seconds after a rocket hit, clears the split pieces and turns off the rocket root, which
    /// is the parent of the split object, then drops both references.
    /// </summary>
    IEnumerator DespawnRocket()
    {
        yield return new WaitForSeconds(2);
        rocketSplit.Clear();
        rocketParticle.gameObject.SetActive(false);
        rocketParticle = null;
        rocketSplit.transform.parent.gameObject.SetActive(false);
        rocketSplit = null;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (PlayAreaManager.gamestart)
        {
            if (other.CompareTag("Coin"))
            {
                // Resets the coin so its OnEnable restores the mesh next time, and puts it back
                // under its original parent; the collider object itself is hidden.
                other.transform.parent.gameObject.GetComponent<Coins>().target = null;
                other.transform.parent.gameObject.GetComponent<Coins>().earn = true;
                other.transform.parent.gameObject.GetComponent<Coins>().SetParent();
                other.gameObject.SetActive(false);
                totalCoins++;
                other.transform.parent.gameObject.GetComponent<Coins>().PlayCoinSound();
                PlayAreaManager.instance.playMenu.earnCoins(totalCoins);
            }

            else if (other.CompareTag("FuelTank"))
            {
                Instantiate(emojis[1], emojiPosition);
                Instantiate(particles[1], particlePosition);
                other.transform.parent.gameObject.SetActive(false);
                // Fuel counts double. The fuel timer is reset to 10 and generation is restarted by
                // name on obstaclePooling.
                totalFuelTanks+=2;
                PlayAreaManager.instance.obstaclePooling.fuelTankTimer = 10;
                PlayAreaManager.instance.obstaclePooling.StartCoroutine("FuelTankGenerate");
                BGSound.Instance.CollectItem.Play();
                PlayAreaManager.instance.playMenu.earnFuelTank(totalFuelTanks);
            }
            else if (other.gameObject.name.Equals("BigLaser"))
            {
                // Matched by object name rather than tag; the flag tells CollidedWithSomething
                // that this was a boss laser hit.
                isLaserAttack = true;
                CollidedWithSomething();
            }
            else if (other.CompareTag("Pumpkin"))
            {
                other.transform.GetComponent<MeshSplit>().Split();
                // ClearPumpkin clears the pieces and hides the pumpkin one second later.
                StartCoroutine("ClearPumpkin", other.transform.GetComponent<MeshSplit>());
                totalPumpkins++;
                // Pumpkins, shields, diamonds and hearts each spend one powerUpNo.
                powerUpNo--;
                if (powerUpNo > 0)
                {
                    PlayAreaManager.instance.obstaclePooling.StartCoroutine("PowerUpItem");
                }
            }

            else if (other.CompareTag("Shield"))
            {
                Instantiate(emojis[1], emojiPosition);
                Instantiate(particles[2], particlePosition);
                other.transform.parent.gameObject.SetActive(false);
                totalShield++;
                powerUpNo--;
                if (powerUpNo > 0)
                {
                    PlayAreaManager.instance.obstaclePooling.StartCoroutine("PowerUpItem");
                }
                BGSound.Instance.CollectItem.Play();
            }
            else if (other.CompareTag("Diamond"))
            {
                Instantiate(emojis[1], emojiPosition);
                Instantiate(particles[2], particlePosition);
                other.transform.parent.gameObject.SetActive(false);
                totalDiamonds++;
                powerUpNo--;
                if (powerUpNo > 0)
                {
                    PlayAreaManager.instance.obstaclePooling.StartCoroutine("PowerUpItem");
                }
                BGSound.Instance.CollectItem.Play();
            }
            else if (other.CompareTag("Heart"))
            {
                Instantiate(emojis[1], emojiPosition);
                Instantiate(particles[2], particlePosition);
                other.transform.parent.gameObject.SetActive(false);
                totalHearts++;
                powerUpNo--;
                if (powerUpNo > 0)
                {
                    PlayAreaManager.instance.obstaclePooling.StartCoroutine("PowerUpItem");
                }
                BGSound.Instance.CollectItem.Play();
            }
            else if (other.CompareTag("MagnetPower"))
            {
                Instantiate(emojis[1], emojiPosition);
                Instantiate(particles[0], particlePosition);
                other.transform.parent.gameObject.SetActive(false);
                magnet.SetActive(true);
                // Detached so FixedUpdate can place it in world space; MagnetTime reattaches it.
                magnet.transform.parent = null;
                StartCoroutine("MagnetTime");
                totalMagnets++;
                BGSound.Instance.CollectItem.Play();
                PlayAreaManager.instance.playMenu.powerUpImage.texture = PlayAreaManager.instance.playMenu.powerUpTexture[0];
                PlayAreaManager.instance.playMenu.StartCoroutine("PowerTimer", magnetTimer);
            }
            else if (other.CompareTag("RocketBomb"))
            {
                Instantiate(emojis[1], emojiPosition);
                Instantiate(particles[2], particlePosition);
                other.transform.parent.gameObject.SetActive(false);
                // The pose is set relative to rocketPos, then the rocket is moved under the back
                // line. Assigning Transform.parent keeps the world pose, so the rocket starts at
                // rocketPos with rotation (270, 0, 180) and then travels in the back line's space.
                rocketAttack.transform.parent = rocketPos;
                rocketAttack.transform.localPosition = Vector3.zero;
                rocketAttack.transform.localEulerAngles = new Vector3(270,0,180);
                // PlayerRocket homes on the boss only while target is set.
                playerRocket.target = boss.transform;
                rocketAttack.transform.parent = backLine.transform;
                rocketAttack.gameObject.SetActive(true);
                BGSound.Instance.CollectItem.Play();
            }
                // PowerUps
                else if (other.CompareTag("Nitro"))
                {
                    BoostCar();
                    totalBoosters++;
                    BGSound.Instance.CollectItem.Play();
                    PlayAreaManager.instance.playMenu.powerUpImage.texture = PlayAreaManager.instance.playMenu.powerUpTexture[1];
                    // The UI timer spans boostTimer + 4 seconds, which is 8 with the default.
                    PlayAreaManager.instance.playMenu.StartCoroutine("PowerTimer", boostTimer+4);
                }
        }
    }
    public void CollidedWithSomething()
    {
        // The sounds, emoji, physics freeze and two-second OpenSurvive call happen on every call.
        // The block below runs only while GameOverMode is false, so once per run until Respawn
        // clears it.
        BGSound.Instance.Stop_Halloween_Sound();
        BGSound.Instance.Stop_Port_Sound();
        BGSound.Instance.CarBlast.Play();
        PlayAreaManager.instance.solidController._engineSound.Stop();
        Instantiate(emojis[0], emojiPosition);
        GetComponent<BoxCollider>().enabled = false;
        rb.isKinematic = true;
        // Setting Skidonoff to false also pauses the MagnetTime countdown.
        PlayAreaManager.Skidonoff = false;
        Invoke("OpenSurvive", 2);
        if (!GameOverMode)
        {
            var childs = GetComponentsInChildren<Destroy>();
            foreach (var destroy in childs)
            {
                destroy.DestroyFire();
            }
            Instantiate(blast, new Vector3(this.gameObject.transform.position.x,0.02f, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
            GameOverMode = true;
            PlayAreaManager.gamestart = false;
            // Stops every coroutine on the launchers, including GenerateRockets.
            PlayAreaManager.instance.launchers.StopAllCoroutines();
            if(boss != null)
            {
                // Only a laser hit while the boss is in laser mode goes to checkLaser, and any
                // other crash stops the laser. Either way the Attack coroutine is stopped, and
                // enableMesh restarts it after respawn.
                if(boss.attackMode == Boss.mode.laser && isLaserAttack)
                {
                    isLaserAttack = false;
                    boss.checkLaser();
                }
                else
                {
                    boss.StopLaser();
                }

                boss.StopCoroutine("Attack");
            }
        }
    }

    void OpenSurvive()
    {
        if (PlayAreaManager.instance.survivePanel.totalSurvival == 0)
        {
            PlayAreaManager.instance.failedPanel.FailedMission();
        }
        else
        {
            PlayAreaManager.instance.survivePanel.Open("Open", false);
        }
    }
    // ClearFX

    IEnumerator ClearPumpkin(MeshSplit meshSplit)
    {
        yield return new WaitForSeconds(1);
        meshSplit.Clear();
        meshSplit.gameObject.SetActive(false);
    }

    // PowerUps


    IEnumerator MagnetTime()
    {
        // The countdown advances in 0.1 s steps only while Skidonoff is true. During a crash it
        // waits frame by frame without counting, so a 5 s magnet gets about 50 steps of driving
        // time.
        float totaltime = magnetTimer;
        while (true)
        {
            if (PlayAreaManager.Skidonoff)
            {
                yield return new WaitForSeconds(0.1f);
                totaltime -= 0.1f;
                if (totaltime <= 0)
                {
                    magnet.SetActive(false);
                    // Returns the magnet under the car, undoing the detach done on pickup.
                    magnet.transform.parent = this.transform;
                    powerUpNo--;
                    if (powerUpNo > 0)
                    {
                        PlayAreaManager.instance.obstaclePooling.StartCoroutine("PowerUpItem");
                    }
                    StopCoroutine("MagnetTime");
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    public void BoostCar()
    {
        // Layer 10 is kept until enableMesh resets the layer to 0.
        gameObject.layer = 10;
        PlayAreaManager.instance.mmtouchControl.SetActive(false);
        PlayAreaManager.instance.blurEffect.enabled = true;
        particleBoost.Play();
        transform.localEulerAngles = Vector3.zero;
        booster.SetActive(true);
        // Booster removes the extra engine force, and isCollide stays false until enableMesh.
        solidController.EngineForce += boostForce;
        isCollide = false;
        StartCoroutine("Booster");
    }

    public void StopPlayerCar()
    {
        gameObject.layer = 10;
        PlayAreaManager.instance.mmtouchControl.SetActive(false);
        transform.localEulerAngles = Vector3.zero;
    }

    IEnumerator Booster()
    {
        // Timeline with the defaults: the car is straightened at 0.5 s, the booster hidden at 4.5
        // s and the extra force removed at 5.5 s. Then come 3 s of blinking and 0.5 s more before
        // collisions return, about 9 s in all.
        yield return new WaitForSeconds(0.5f);
        this.transform.localEulerAngles = Vector3.zero;
        yield return new WaitForSeconds(boostTimer);
        booster.SetActive(false);
        yield return new WaitForSeconds(1);
        solidController.EngineForce -= boostForce;
        // Finishing the boost spends one powerUpNo, like the other timed power-ups.
        powerUpNo--;
        if (powerUpNo > 0)
        {
            PlayAreaManager.instance.obstaclePooling.StartCoroutine("PowerUpItem");
        }
        PlayAreaManager.instance.blurEffect.enabled = false;
        PlayAreaManager.instance.mmtouchControl.SetActive(true);
        StartCoroutine("ShaderDisable");
        StopCoroutine("Booster");
    }
    
    /// <summary>
    /// Restores the car after a crash by undoing the collider, kinematic and GameOverMode changes
    /// made in CollidedWithSomething and resetting every Destroy child.
    /// </summary>
    public void Respawn()
    {
        PlayAreaManager.instance.solidController._engineSound.Play();
        gameObject.layer = 10;
        // Only y is reset, to yPosition; x and z stay where the crash left the car.
        Vector3 position = transform.localPosition;
        position.y = yPosition;
        transform.localPosition = position;
        transform.localEulerAngles = Vector3.zero;
        // The guard keeps a single ActiveCollideObject loop running.
        if (!isListCollideRunning)
        {
            StartCoroutine("ActiveCollideObject");
        }
        
        PlayAreaManager.Skidonoff = true;
        PlayAreaManager.gamestart = true;
        GameOverMode = false;
        var childs = GetComponentsInChildren<Destroy>();
        foreach (var destroy in childs)
        {
            destroy.SpawnAgain();
        }
        transform.localEulerAngles = Vector3.zero;
        GetComponent<BoxCollider>().enabled = true;
        rb.isKinematic = false;
        // The car stays immune to hits until ShaderDisable and enableMesh finish, about 3.5 s
        // later.
        isCollide = false;
        StartCoroutine("ShaderDisable");
    }
    IEnumerator ShaderDisable()
    {
        // Six cycles of 0.25 s transparent and 0.25 s default give 3 s of blinking.
        int blinks = 0;
        while (true)
        {
            foreach (MeshRenderer mesh in meshRenderers)
            {
                mesh.material = transparentMat;
            }
            yield return new WaitForSeconds(0.25f);
            blinks++;
            foreach (MeshRenderer mesh in meshRenderers)
            {
                mesh.material = defaultMat;
            }
            yield return new WaitForSeconds(0.25f);
            if(blinks>=6)
            {
                StartCoroutine("enableMesh");
                StopCoroutine("ShaderDisable");
            }
        }
    }
    IEnumerator enableMesh()
    {
        yield return new WaitForSeconds(0.5f);
        foreach (MeshRenderer mesh in meshRenderers)
        {
            mesh.material = defaultMat;
        }
        // Collisions and layer 0 return only here, which ends both the boost immunity and the
        // respawn immunity.
        isCollide = true;
        this.gameObject.layer = 0;
        if (boss != null && boss.isRunning)
        {
            if(boss.attackMode == Boss.mode.rocket)
            {
                // The rocket-mode spline movers are zeroed before the boss attack restarts with no
                // wait.
                boss.splineMoveRocket_1.transform.localPosition = Vector3.zero;
                boss.splineMoveRocket_2.transform.localPosition = Vector3.zero;
            }

            boss.waitTime = 0;
            boss.StartCoroutine("Attack");
        }
    }
    IEnumerator ActiveCollideObject()
    {
        isListCollideRunning = true;
        while(true){
            // Every 5 s the oldest entry has its split pieces cleared and is removed. An empty
            // list stops the loop and clears the guard, so Respawn can start it again.
            yield return new WaitForSeconds(5);
            if(collideObject.Count != 0)
            {
                if(collideObject[0].GetComponentInChildren<MeshSplit>())
                {
                    collideObject[0].GetComponentInChildren<MeshSplit>().Clear();
                }
                collideObject.RemoveAt(0);
            }
            else
            {
                isListCollideRunning = false;
                StopCoroutine("ActiveCollideObject");
            }
        }
    }

    public void WinEmoji()
    {
        // Index 3 is the win emoji, while crashes use 0 and pickups use 1.
        Instantiate(emojis[3], emojiPosition);
    }

}
