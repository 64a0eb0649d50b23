/*
 * Homes on target by stepping forward and then turning to face it each frame. On touching the boss
 * it spawns a blast and takes lossLife from bossLife. While the boss still has life, it restarts
 * coinPooling's BombPickup to bring the next bomb.
 */
using UnityEngine;

public class PlayerRocket : MonoBehaviour
{
    [Header ("BossRocket")]
    public float speed;
    public Transform target;
    public GameObject blast;

    public int lossLife = 34;

    void Update()
    {
        if(target != null)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
            transform.LookAt(target);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Boss") && target != null)
        {
            GameObject spawn = Instantiate(blast, other.transform);
            spawn.transform.localPosition = new Vector3(0,0,-9);
            // Starting from 100 life, hits leave 66, then 32, then -2, so three hits empty it.
            other.GetComponent<Boss>().bossLife -= lossLife;
            if(other.GetComponent<Boss>().bossLife > 0)
            {
                PlayAreaManager.instance.coinPooling.StartCoroutine("BombPickup");
            }

            gameObject.SetActive(false);
            target = null;
            other.GetComponent<Boss>().sadEmoji.Play();
        }
    }
}
