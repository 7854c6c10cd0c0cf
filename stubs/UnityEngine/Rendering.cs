// Stand-in for Unity's rendering, animation and audio (not Unity's code): nothing is drawn or
// played; the components hold their values. Renderer.isVisible means inside the main camera's view.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(string name) { this.name = name; }
        public Material(Material source) : this(source.name) { foreach (var t in source.textures) textures[t.Key] = t.Value; }
        Material() { }

        public void SetTexture(string name, Texture texture) { textures[name] = texture; }
        public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Ignores rect, pivot and pixelsPerUnit, which Unity uses to shape the sprite; only the
        /// texture's name is carried over.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        [SerializeField]
        Material m_Material;
        bool instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instanced = false; } }

        /// <summary>This renderer's own copy of its material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced) m_Material = m_Material == null ? new Material("Default-Material") : new Material(m_Material);
                instanced = true;
                return m_Material;
            }
            set { m_Material = value; instanced = true; }
        }

        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (cam == null || !enabled || !gameObject.activeInHierarchy) return false;
                // Tests only the transform's position point, not the renderer's bounds that Unity
                // culls against, so an object partly on screen with its pivot outside reads as not
                // visible.
                Vector3 p = cam.WorldToScreenPoint(transform.position);
                return p.z > 0 && p.x >= 0 && p.x <= cam.pixelWidth && p.y >= 0 && p.y <= cam.pixelHeight;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>Perspective projection along the camera's forward (z) axis; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * Math.Max(Math.Abs(v.z), 1e-4f);
            float aspect = (float)pixelWidth / pixelHeight;
            return new Vector3((v.x / (half * aspect) + 1f) / 2f * pixelWidth, (v.y / half + 1f) / 2f * pixelHeight, v.z);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public int fullPathHash { get { return Animator.StringToHash(stateName ?? ""); } }
        public bool IsName(string name) { return (stateName ?? "") == name; }
    }

    public enum AnimatorRecorderMode { Offline, Playback, Record }

    /// <summary>Records parameters (a trigger reads as a set bool) and speed; its state stays the default one.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public float speed = 1f;
        public AnimatorRecorderMode recorderMode { get; private set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetTrigger(string name) { bools[name] = true; }
        public void ResetTrigger(string name) { bools[name] = false; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public void StartPlayback() { recorderMode = AnimatorRecorderMode.Playback; }
        public void StopPlayback() { recorderMode = AnimatorRecorderMode.Offline; }

        public void Rebind()
        {
            bools.Clear();
            floats.Clear();
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField]
        float m_StartSizeY = 1f;

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startSizeY { get { return system.m_StartSizeY; } set { system.m_StartSizeY = value; } }
        }

        public MainModule main { get { return new MainModule { system = this }; } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }
        /// <summary>Stand-in record: how often Play was called.</summary>
        public int timesPlayed { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, even with no clip or after a non-looping clip
        /// would have ended, where Unity reports false once playback stops.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            timesPlayed++;
        }

        public void Stop() { isPlaying = false; }
    }
}
