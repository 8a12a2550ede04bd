// Stand-in of Unity's SpriteRenderer, Animator and AudioSource. Nothing is drawn and no sound
// plays: the components keep their state. An Animator's state grows normalizedTime with time
// (1.0 after one second), so code that waits for an animation goes on.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds only settable state; Animator and AudioSource derive their timing from Time.time.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get; set; } = new Material();
        /// <summary>
        /// Bounds are always a unit box at the position, unlike Unity, which sizes them to what is
        /// drawn.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string n) { return name == n; }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float enteredAt;
        public float speed { get; set; } = 1;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; enteredAt = Time.time - normalizedTime; }
        public void SetTrigger(string name) { parameters[name] = true; enteredAt = Time.time; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { if (!(parameters.TryGetValue(name, out var v) && v is int i && i == value)) enteredAt = Time.time; parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0; }
        /// <summary>
        /// Never reports a transition, unlike Unity while it blends between states.
        /// </summary>
        public bool IsInTransition(int layer) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { name = state, normalizedTime = (Time.time - enteredAt) * speed }; }
        public void Rebind() { parameters.Clear(); }
        public void ForceStateNormalizedTime(float normalizedTime) { enteredAt = Time.time - normalizedTime; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        bool playing; float playedAt;
        /// <summary>Playing until the clip's length has passed (a looping source until stopped); without a clip, not playing.</summary>
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - playedAt < clip.length); } private set { playing = value; playedAt = Time.time; } }
        public float time { get; set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay is ignored, and playback counts as started at once.
        /// </summary>
        public void Play(ulong delay) { isPlaying = true; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
    }
}
