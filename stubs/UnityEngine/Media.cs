// Stand-in for the Unity engine (not the real product): Animator, Animation, AudioSource, ParticleSystem, Video.VideoPlayer — they hold their state and play nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Motion : Object { }
    public class AnimationClip : Motion
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { events = events.Concat(new[] { evt }).ToArray(); }
    }
    public class AnimationEvent
    {
        public float time { get; set; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    /// <summary>No clips are played here, so a state is over as soon as it starts (normalized time 1).</summary>
    public struct AnimatorStateInfo
    {
        internal int hash;
        public int fullPathHash { get { return hash; } }
        /// <summary>
        /// Unity reports how far the current state has played, so the value changes as the clip
        /// runs; this stub returns 1 for every state, even one never played.
        /// </summary>
        public float normalizedTime { get { return 1f; } }
        /// <summary>
        /// Unity gives the playing state's real length and loop flag; this stub gives 0 and false
        /// for every state.
        /// </summary>
        public float length { get { return 0f; } }
        public float speed { get { return 1f; } }
        public bool loop { get { return false; } }
    }

    /// <summary>Keeps its parameters and the state last played; no controller graph is evaluated.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        public float speed { get; set; } = 1f;
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                // Unity lists every parameter of the controller, set or not; this stub lists only
                // parameters that have been given a value, and a trigger shows up as Bool because
                // it is stored as a bool.
                return values.Select(p => new AnimatorControllerParameter
                {
                    name = names[p.Key],
                    type = p.Value is float ? AnimatorControllerParameterType.Float : p.Value is int ? AnimatorControllerParameterType.Int : AnimatorControllerParameterType.Bool
                }).ToArray();
            }
        }
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name ?? "") h = h * 31 + c; return h; } }
        int Id(string name) { int id = StringToHash(name); names[id] = name; return id; }
        T Get<T>(int id) { return values.TryGetValue(id, out object v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { values[Id(name)] = value; }
        public void SetBool(int id, bool value) { values[id] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetFloat(string name, float value) { values[Id(name)] = value; }
        public void SetFloat(int id, float value) { values[id] = value; }
        /// <summary>
        /// Unity moves the parameter toward the value over dampTime; this stub ignores both times
        /// and sets the value at once.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        /// <summary>
        /// In Unity a trigger resets itself once a transition uses it; here it stays true until
        /// ResetTrigger or Rebind.
        /// </summary>
        public void SetTrigger(string name) { values[Id(name)] = true; }
        public void SetTrigger(int id) { values[id] = true; }
        public void ResetTrigger(string name) { values[Id(name)] = false; }
        public void ResetTrigger(int id) { values[id] = false; }
        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { states[Math.Max(0, layer)] = new AnimatorStateInfo { hash = stateNameHash }; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return states.TryGetValue(layerIndex, out AnimatorStateInfo s) ? s : default(AnimatorStateInfo); }
        /// <summary>
        /// Unity reports real transitions and whether the controller has the state; this stub
        /// always answers false for IsInTransition and true for HasState.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public bool HasState(int layerIndex, int stateID) { return true; }
        public void Rebind() { values.Clear(); states.Clear(); }
        /// <summary>
        /// Unity advances the animator by deltaTime here; this stub does nothing.
        /// </summary>
        public void Update(float deltaTime) { }
        public void StopPlayback() { }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip?.length ?? 0f; } }
        public float weight { get; set; }
        public bool enabled { get; set; }
    }

    /// <summary>The legacy animation component: holds its clips and which one plays.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public AnimationClip clip { get; set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, whereas Unity clears it when a non-looping
        /// clip ends.
        /// </summary>
        public bool isPlaying { get { return playing != null; } }
        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
        public bool Play() { return Play(clip?.name ?? states.Keys.FirstOrDefault()); }
        /// <summary>
        /// Unity returns false when no clip of that name has been added; this stub creates a state
        /// for any non-null name, gives it the current clip and returns true.
        /// </summary>
        public bool Play(string animation)
        {
            if (animation == null) return false;
            if (!states.ContainsKey(animation)) states[animation] = new AnimationState { name = animation, clip = clip };
            playing = animation;
            states[animation].enabled = true;
            return true;
        }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public bool IsPlaying(string name) { return playing == name; }
        public void Stop() { playing = null; foreach (AnimationState s in states.Values) s.enabled = false; }
        public void Stop(string name) { if (playing == name) playing = null; if (states.TryGetValue(name, out AnimationState s)) s.enabled = false; }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
    }
    public enum PlayMode { StopSameLayer, StopAll = 4 }
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency == 0 ? 0 : (float)lengthSamples / frequency };
        }
        /// <summary>
        /// Unity copies samples into or out of the clip; here the data is ignored, GetData leaves
        /// the array unchanged, and both calls return true.
        /// </summary>
        public bool SetData(float[] data, int offsetSamples) { return true; }
        public bool GetData(float[] data, int offsetSamples) { return true; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    /// <summary>Plays nothing: it holds its clip and settings, and counts as playing until stopped (or until a clip's length has passed in frames).</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public float time { get { return startedAt < 0 ? 0 : Time.time - startedAt; } set { startedAt = Time.time - value; } }
        public bool isPlaying { get { return startedAt >= 0 && (loop || clip == null || clip.length <= 0 || Time.time - startedAt < clip.length); } }
        public void Play() { startedAt = Time.time; }
        /// <summary>
        /// Unity starts playback after the delay; this stub ignores the delay and starts at once.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { startedAt = -1f; }
        /// <summary>
        /// Unity pauses playback here; this stub does nothing, so isPlaying and time keep running.
        /// </summary>
        public void Pause() { }
    }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }

    /// <summary>Emits nothing: holds whether it plays and its module settings.</summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            public AnimationCurve curve { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constant; constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public float Evaluate(float time) { return mode == ParticleSystemCurveMode.Curve && curve != null ? curve.Evaluate(time) * curveMultiplier : constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get; set; }
            public Gradient gradient { get; set; }
            public MinMaxGradient(Color color) : this() { this.color = color; }
            public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; this.gradient = gradient; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
        }
        internal class Settings
        {
            public float duration = 5f, simulationSpeed = 1f, rateOverTime = 10f;
            public bool loop = true, playOnAwake = true, emissionEnabled = true, shapeEnabled = true;
            public MinMaxCurve startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation = 0f, startDelay = 0f, gravityModifier = 0f;
            public MinMaxGradient startColor = Color.white, colorOverLifetime = Color.white;
            public float radius = 1f, angle = 25f;
        }
        internal readonly Settings settings = new Settings();
        bool playing, paused;
        float playTime;

        public struct MainModule
        {
            internal Settings s;
            public float duration { get { return s.duration; } set { s.duration = value; } }
            public bool loop { get { return s.loop; } set { s.loop = value; } }
            public bool playOnAwake { get { return s.playOnAwake; } set { s.playOnAwake = value; } }
            public MinMaxCurve startDelay { get { return s.startDelay; } set { s.startDelay = value; } }
            public MinMaxGradient startColor { get { return s.startColor; } set { s.startColor = value; } }
        }

        public MainModule main { get { return new MainModule { s = settings }; } }
        public bool isPlaying { get { return playing && !paused && (settings.loop || Time.time - playTime < settings.duration); } }
        public float time { get { return playing ? Time.time - playTime : 0f; } set { playTime = Time.time - value; } }
        public float duration { get { return settings.duration; } }
        public bool loop { get { return settings.loop; } set { settings.loop = value; } }
        public Color startColor { get { return settings.startColor.color; } set { settings.startColor = value; } }
        public float startDelay { get { return settings.startDelay.constant; } set { settings.startDelay = value; } }
        public bool playOnAwake { get { return settings.playOnAwake; } set { settings.playOnAwake = value; } }

        IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { if (!p.playing || !p.paused) p.playTime = Time.time; p.playing = true; p.paused = false; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = false; p.paused = false; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.paused = true; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return Systems(withChildren).Any(p => p.isPlaying); }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
    }
}

namespace UnityEngine.Video
{
    /// <summary>Plays a video into its target. The stand-in decodes no video: Play reports an error at once.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public string url { get; set; }
        public bool isPlaying { get; private set; }
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public void Play()
        {
            isPlaying = false;
            if (errorReceived != null) errorReceived(this, "no video decoding in the engine stand-in: " + url);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
