/*
 * Holds the state of one coin. OnEnable restores the visible coin mesh when a pickup has set earn,
 * Update pulls the mesh toward target while one is assigned, and SetParent puts the coin back
 * under the parent captured in Awake.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    public GameObject coinObject;
    public Transform target;
    public Transform parent;
    public bool earn = true;
    public AudioSource coinSound;
    private float speed = 10;

    private void OnEnable()
    {
        if (earn)
        {
            earn = false;
            target = null;
            coinObject.transform.localPosition = Vector3.zero;
            coinObject.SetActive(true);
            coinObject.GetComponent<VisCircle.PowerUpAnimation>().enabled = true;
        }
        coinObject.transform.localEulerAngles = Vector3.zero;
    }
    void Awake()
    {
        parent = transform.parent;
        coinObject = GetComponentInChildren<MeshRenderer>().gameObject;
        coinSound = GetComponent<AudioSource>();
    }
    void Update()
    {
        if (target)
        {
            // The lerp factor is deltaTime times 10, so at 60 frames per second the mesh closes
            // about a sixth of the remaining gap each frame.
            coinObject.transform.position = Vector3.Lerp(coinObject.transform.position, target.position, Time.deltaTime * speed);
        }

    }

    public void SetParent()
    {
            transform.parent = parent;
    }

    public void PlayCoinSound()
    {
        if (coinSound!=null)
        {
        coinSound.Play();
        }
    }
}
