/*
 * Breaks a car part on a crash and restores it on respawn. DestroyFire either splits the part's
 * MeshSplit or, when there is none, attaches fire plus a collider and rigidbody and pushes the
 * part away. SpawnAgain undoes whichever path was taken, using the local position saved in Start.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public GameObject fire;
    private GameObject fireSpawn;
    private MeshSplit meshSplit;
    private Vector3 startPos;
    private float force = 4f;

    void Start()
    {
        startPos = transform.localPosition;
        meshSplit = GetComponent<MeshSplit>();
    }

    public void DestroyFire()
    {
        if (meshSplit)
        {
            meshSplit.Split();
        }
        else
        {
            fireSpawn = Instantiate(fire, transform);
            this.gameObject.AddComponent<BoxCollider>();
            this.gameObject.AddComponent<Rigidbody>().mass = force;
            // Mass and each force axis both come from force: mass 4 and a push of (8, 8, 8).
            this.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(force * 2, force * 2, force * 2));
        }
    }

    public void SpawnAgain()
    {
        if (meshSplit)
        {
            meshSplit.Clear(); 
        }
        else
        {
            Destroy(fireSpawn);
            Destroy(this.gameObject.GetComponent<BoxCollider>());
            Destroy(this.gameObject.GetComponent<Rigidbody>());
            transform.localPosition = startPos;
            transform.localEulerAngles = Vector3.zero;
        }
    }
}
