// Stand-in for Unity's built-in components and assets: Animation, AudioSource, Rigidbody,
// colliders, ParticleSystem, renderers, Material, Shader, Texture, Sprite, and the UI (Text, Image,
// RawImage, Slider, Button). They hold state and do nothing that needs a renderer or a solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A clip of an Animation; a scene gives it the end state that playing it leaves.</summary>
    public class AnimationState
    {
        public float speed = 1, time, length = 1;
        public Action<Transform> endState;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        public string defaultClip;

        public AnimationState this[string name]
        {
            get
            {
                if (!clips.TryGetValue(name, out var s)) clips[name] = s = new AnimationState();
                return s;
            }
        }
        /// <summary>Gives the clip its end state; a scene calls this as the editor would.</summary>
        public void AddClip(string name, Action<Transform> endState)
        {
            this[name].endState = endState;
            if (defaultClip == null) defaultClip = name;
        }
        /// <summary>Playing a clip applies its end state at once (backwards: nothing to apply).</summary>
        public bool Play(string name)
        {
            var s = this[name];
            if (s.speed >= 0 && s.endState != null) s.endState(transform);
            return true;
        }
        public bool Play() { return defaultClip == null || Play(defaultClip); }
        public void Stop() { }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += force * (Time.deltaTime / mass); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>Stand-in for a shape: colliders with a radius meet by distance (see Physics.Step).</summary>
        public float contactRadius;
    }
    public class BoxCollider : Collider { }
    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool own;
        /// <summary>As in Unity, reading material gives this renderer its own copy.</summary>
        public Material material
        {
            get
            {
                if (!own && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
                own = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; own = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>The shaders that a build includes.</summary>
        public static readonly HashSet<string> included = new HashSet<string> { "Standard", "Unlit/Texture", "Unlit/Transparent" };
        public static Shader Find(string name) { return included.Contains(name) ? new Shader { name = name } : null; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; name = source.name; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffsets[propertyName] = offset; }
    }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
    public class RawImage : Graphic { public Texture texture; }
    public class Button : MonoBehaviour { public bool interactable = true; }
    public class Slider : MonoBehaviour { public float value; }
}
