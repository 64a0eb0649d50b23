/*
 * Hides its object once it lags more than ObstaclePooling.obstacleDisable units behind the camera
 * on z.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    private void Update()
    {

        if (this.gameObject.transform.position.z < ParallelCamera.Instance.transform.position.z - ObstaclePooling.obstacleDisable)
        {
            this.gameObject.SetActive(false);
        }
    }
}
