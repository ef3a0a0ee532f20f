// Stand-in for the Unity engine's built-in components and assets (animation, audio, colliders,
// renderers, camera, particles, text mesh): they keep the state the game sets and reads back, and
// render, play or simulate nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class CharacterController : Collider
    {
        public float stepOffset = 0.3f;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>Keeps its velocities; a force changes the velocity once, and nothing moves the body.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        /// <summary>
        /// Mass is taken as 1 here and the velocity changes at once, while Unity divides Force and
        /// Impulse by the body's mass and applies them at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;
        public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
        /// <summary>A blank mesh is a unit cube under the object's scale.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, unlike Unity, which gives null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }
    public class Skybox : Behaviour { public Material material; }

    public class ParticleSystem : Component
    {
        /// <summary>How long a burst plays, in game seconds (the engine's default); it stops by itself then.</summary>
        public float duration = 5f;
        float m_end = float.MinValue;
        public bool isPlaying { get { return Time.time < m_end; } }
        public void Play() { m_end = Time.time + duration; }
        public void Stop() { m_end = float.MinValue; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class TextMesh : Component
    {
        public string text = "";
        public TextAnchor anchor;
    }

    public class AudioClip : Object
    {
        /// <summary>Blank placeholder clips last no time.</summary>
        public float length { get { return 0f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float m_volume = 1f;
        /// <summary>Kept between 0 and 1, as the engine does.</summary>
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public float pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays playing until Stop or Pause, unlike Unity, where a clip that does not loop stops
        /// playing at its end.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object
    {
        /// <summary>Clips are blank placeholders: they last no time.</summary>
        public float length { get { return 0f; } }
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public int layer;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
    }

    /// <summary>Keeps which clip plays and its speed; clips are blank, so nothing moves.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        string m_playing;

        public AnimationState this[string name] { get { return State(name); } }
        AnimationState State(string name)
        {
            AnimationState s;
            if (!m_states.TryGetValue(name, out s))
                m_states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
            return s;
        }
        public AnimationClip GetClip(string name) { return State(name).clip; }
        public bool isPlaying { get { return m_playing != null; } }
        public bool IsPlaying(string name) { return m_playing == name; }
        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Any name starts a new blank state and answers true, unlike Unity, which gives false for
        /// a clip it does not have.
        /// </summary>
        public bool Play(string name) { m_playing = name; State(name).enabled = true; return true; }
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        /// <summary>
        /// Starts at once instead of waiting for the current clip to end, as Unity's queue does.
        /// </summary>
        public AnimationState PlayQueued(string name) { Play(name); return State(name); }
        public void Stop() { m_playing = null; }
        public void Stop(string name) { if (m_playing == name) m_playing = null; }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
    }
}
