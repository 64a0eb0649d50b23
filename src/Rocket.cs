/*
 * Moves its object along world -z at speed units per second, and when isLookat is set, turns it
 * toward target on enable and every frame.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float speed;
    public bool isLookat;
    public Transform target;

    private void OnEnable()
    {
        if (isLookat)
        {
            transform.LookAt(target);
        }
    }
    private void Update()
    {
        this.gameObject.transform.position += Vector3.back * Time.deltaTime * speed;

        if (isLookat)
        {
            transform.LookAt(target);
        }


    }




}
