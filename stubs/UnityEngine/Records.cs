// Stand-in for the Unity engine (UnityEngine): sprites, materials, animators, particles, audio and
// canvases. No rendering and no sound: each only remembers what the game set or played, for the host
// to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public sealed class Material : Object
    {
        public Color color = Color.white;
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class TextMesh : Component { }

    public sealed class Canvas : Behaviour { }

    public enum TextAnchor { MiddleCenter }

    public sealed class Animator : Behaviour
    {
        string state;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) { state = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>Host side: every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
    }
}
