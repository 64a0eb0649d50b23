/*
 * Stops the rocket on hitting the Player-tagged car, reports the hit to PlayerCar and hides the
 * rocket until Boss reuses it.
 */
using UnityEngine;
using SWS;

public class BossRocket : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<splineMove>().Stop();
            other.gameObject.GetComponent<PlayerCar>().CollidedWithSomething();
            gameObject.SetActive(false);
        }
    }
}
