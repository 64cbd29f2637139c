// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that the scripts
// set and read (Light, Camera, Renderer, Material, Shader, Animator, AudioSource, ParticleSystem,
// TextMesh, TextAsset, Sprite, Font, Rigidbody). Plain holders, written for the player, not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave }

    public enum ForceMode { Acceleration }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
        public Color color { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; }
    }

    public class Renderer : Component
    {
        Material own;

        public bool enabled { get; set; } = true;

        // Each renderer gets a material of its own on first use.
        public Material material { get { return own ?? (own = new Material(null)); } set { own = value; } }
    }

    public class SpriteRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        // Any non-empty name is a shader; the same name gives the same one.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }
        public Color color { get; set; }

        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public float GetFloat(int nameID) { return floats.TryGetValue(nameID, out float v) ? v : 0; }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float time { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity { get; set; } = 7;
        public Vector3 angularVelocity { get; set; }

        // Acceleration: the torque changes the angular velocity over one fixed step, up to the cap.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 v = angularVelocity + transform.rotation * torque * Time.fixedDeltaTime;
            float m = v.magnitude;
            angularVelocity = m > maxAngularVelocity ? v * (maxAngularVelocity / m) : v;
        }
    }
}
