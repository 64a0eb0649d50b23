// Stand-ins for the art packages the scripts call: MeshSplit (breaks a mesh into pieces and
// restores it), VisCircle's PowerUpAnimation (spins a pick-up), and Unity's Standard Assets
// MotionBlur image effect. With no renderer they keep the state the game reads.
using UnityEngine;

public class MeshSplit : MonoBehaviour
{
    public bool isSplit;

    public void Split()
    {
        isSplit = true;
        foreach (var r in GetComponentsInChildren<Renderer>()) r.enabled = false;
    }

    public void Clear()
    {
        isSplit = false;
        foreach (var r in GetComponentsInChildren<Renderer>(true)) r.enabled = true;
    }
}

namespace VisCircle
{
    public class PowerUpAnimation : MonoBehaviour
    {
        public float degreesPerSecond = 90;
        void Update() { transform.Rotate(0, degreesPerSecond * Time.deltaTime, 0); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour { }
}
