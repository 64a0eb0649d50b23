using UnityEngine;

/// <summary>
/// One boss laser. While running, its beam (the first child; the big beams are named BigLaser) is
/// shown and widens toward scaleValue; otherwise the beam is hidden.
/// </summary>
public class LaserBoss : MonoBehaviour
{
    public bool isRunning;
    public float scaleValue = 30;
    public float scaleSpeed = 10;

    void Update()
    {
        GameObject beam = transform.GetChild(0).gameObject;
        beam.SetActive(isRunning);
        if (isRunning)
        {
            Vector3 scale = beam.transform.localScale;
            scale.x = Mathf.Lerp(scale.x, scaleValue, Time.deltaTime * scaleSpeed);
            beam.transform.localScale = scale;
        }
    }
}
