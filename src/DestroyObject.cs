/*
 * Destroys its own GameObject timer seconds after Start runs.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    public float timer;

    void Start()
    {
        Destroy(gameObject, timer);
    }
}
