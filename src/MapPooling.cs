/*
 * Shifts this map piece forward along Z by zMove whenever the player car is more than zDist past
 * it. Start runs FindPlayer, which fetches the car after 0.2 s and then starts MapPool's endless
 * loop.
 */
using System.Collections;
using UnityEngine;

public class MapPooling : MonoBehaviour
{
    public GameObject goPlayer;

    public float diff;

    public float PlayerPositionZ;

    public float MapPositionZ;

    public float zDist = 750f;

    public float zMove = 1320.62f;

    #region Unity Methods
    
    private void Start()
    {
        StartCoroutine("FindPlayer");
    }

    #endregion
    
    #region Other Methods
    
    private IEnumerator FindPlayer()
    {
        yield return new WaitForSeconds(0.2f);
        goPlayer = PlayAreaManager.instance.playerCar;
        StartCoroutine("MapPool");
    }

    public IEnumerator MapPool()
    {
        yield return new WaitForSeconds(0f);

        while (true)
        {
            PlayerPositionZ = goPlayer.transform.position.z;
            MapPositionZ = transform.position.z;
            diff = PlayerPositionZ - MapPositionZ;
            // Example: car at z 800 and map at z 0 give diff 800 > 750, so the map moves to z
            // 1320.62.
            if (diff > zDist)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y,
                    transform.position.z + zMove);
            }

            // The check runs once per second and shifts the map by at most one zMove each time.
            yield return new WaitForSeconds(1f);
        }
    }
    
    #endregion
}
