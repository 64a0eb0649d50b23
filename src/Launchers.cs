/*
 * Fires rockets after an on-screen warning. GenerateRockets waits startWaitTime, then each round
 * picks the next rocketPoints marker, shows it at a random x and schedules Disable_Alert. After
 * timeWaitIndicator, Disable_Alert hides that marker and launches a random rocket at the same x.
 * isRunning reports whether a round sequence is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Launchers : MonoBehaviour
{
    public GameObject[] rockets;
    public GameObject[] rocketPoints;
    private int pointIndex;
    public float speedRockets = 50;
    public float startWaitTime = 13f;
    public float timeDelayforGenerate = 1f;
    public float timeWaitIndicator = 15;
    public int no_ofGenerate = 1;
    private GameObject alert;
    private float randomX; 
    public bool isRunning;
    private Queue<GameObject> shownAlerts = new Queue<GameObject>();

    IEnumerator GenerateRockets()
    {
        yield return new WaitForSeconds(startWaitTime);
        while (true)
        {
            isRunning=true;
            // The index is incremented before use, so the first round uses marker 1, or marker 0
            // when there is only one.
            pointIndex++;
            if (pointIndex >= rocketPoints.Length)
            {
                pointIndex = 0;
            }
            alert = rocketPoints[pointIndex];
            
            GeneratePosition();

            no_ofGenerate--;
            // With the default no_ofGenerate of 1, a run fires one rocket; the routine also stops
            // once the game is no longer started.
            if (no_ofGenerate.Equals(0) || !PlayAreaManager.gamestart)
            {
                isRunning=false;
                StopCoroutine("GenerateRockets");
            }
            yield return new WaitForSeconds(timeDelayforGenerate);
        }
    }

    void GeneratePosition()
    {
        // This is the integer overload, so x is a whole number from -7 to 6.
        randomX = Random.Range(-7, 7);
        alert.transform.localPosition=new Vector3(randomX,alert.transform.localPosition.y,alert.transform.localPosition.z);
        alert.SetActive(true);
        shownAlerts.Enqueue(alert);
        Invoke("Disable_Alert", timeWaitIndicator);
    }

    void Disable_Alert()
    {
        // Markers are hidden in the order they were shown, each firing at its own x.
        alert = shownAlerts.Dequeue();
        randomX = alert.transform.localPosition.x;
        alert.SetActive(false);
        int rand = Random.Range(0, rockets.Length);
        rockets[rand].transform.localPosition = new Vector3(randomX, 0.26f, 10);
        rockets[rand].GetComponent<Rocket>().speed = speedRockets;
        rockets[rand].SetActive(true);
    }
}
