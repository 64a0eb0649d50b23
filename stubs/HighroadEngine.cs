// Stand-in for the MoreMountains HighroadEngine car kit: SolidController drives the car forward
// while its engine runs, ParallelCamera follows the player that DemonstratorManager holds.
using UnityEngine;

namespace MoreMountains.HighroadEngine
{
    public class SolidController : MonoBehaviour
    {
        /// <summary>Metres per second of forward speed for each unit of engine force.</summary>
        public const float SpeedPerForce = 0.1f;
        public float EngineForce = 200;
        public bool isEngineRunning;
        public bool AutoForward = true;
        public AudioSource _engineSound;

        void FixedUpdate()
        {
            var body = GetComponent<Rigidbody>();
            if (body == null || body.isKinematic) return;
            float speed = isEngineRunning && AutoForward ? EngineForce * SpeedPerForce : 0;
            body.velocity = transform.forward * speed;
            transform.position += body.velocity * Time.deltaTime;
        }
    }

    public class DemonstratorManager : MonoBehaviour
    {
        public GameObject goPlayer;
    }

    public class ParallelCamera : MonoBehaviour
    {
        public static ParallelCamera Instance;
        public Vector3 offset = new Vector3(0, 5, -10);

        void Awake() { Instance = this; }

        void LateUpdate()
        {
            var manager = FindObjectOfType<DemonstratorManager>();
            if (manager != null && manager.goPlayer != null)
                transform.position = manager.goPlayer.transform.position + offset;
        }
    }
}
