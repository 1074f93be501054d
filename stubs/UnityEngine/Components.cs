// Plain stand-in for the Unity engine (not Unity): camera, sound, animation, particles, renderer
// and UI components. They keep the state the scripts set; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return EngineHost.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>x and y from 0 to 1 across the view (square), z the depth along the forward axis.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = local.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(0.5f + local.x / (2 * halfHeight), 0.5f + local.y / (2 * halfHeight), local.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    /// <summary>Plays nothing; isPlaying holds for the clip's length after Play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return clip != null && Time.time - playedAt < clip.length; }
        }

        public void Play()
        {
            playedAt = Time.time;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }

    /// <summary>Keeps its parameters; a trigger reads as a true bool.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        internal bool emissionEnabled = true;
        internal float rateOverTime = 10f;

        public void Play()
        {
            isPlaying = true;
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        /// <summary>Writes through to its particle system.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }

            public float rateOverTime
            {
                get { return system.rateOverTime; }
                set { system.rateOverTime = value; }
            }
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Image : Behaviour
    {
    }
}

namespace TMPro
{
    /// <summary>Only makes the namespace exist; the scripts import it and use no member.</summary>
    internal class TextMeshPro
    {
    }
}
