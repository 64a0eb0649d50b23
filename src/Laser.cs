/*
 * Scrolls this renderer's main texture along v every frame at speedOffset units per second, giving
 * a moving beam.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    public float speedOffset = 2f;
    Renderer rendererLaser;
    float offset;
    void Start()
    {
        rendererLaser = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        offset -= Time.deltaTime * speedOffset;
        rendererLaser.material.SetTextureOffset("_MainTex",new Vector2(0,offset));
    }
}
