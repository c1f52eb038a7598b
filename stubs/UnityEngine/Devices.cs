// Stands in for Unity's engine (see README.md): rendering, sound and animation, written from the
// scripts' calls. These are devices: they keep their state and advance with time, and nothing is
// drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
        internal Vector2 size = new Vector2(100f, 100f);
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Material source;
        internal Renderer instanceOf;

        public Material()
        {
            source = this;
        }

        internal Material(Material original, Renderer renderer)
        {
            name = original.name + " (Instance)";
            source = original.source;
            instanceOf = renderer;
            mainTexture = original.mainTexture;
            foreach (KeyValuePair<string, Color> pair in original.colors)
            {
                colors[pair.Key] = pair.Value;
            }
        }

        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        internal Material[] shared = { new Material() };

        public bool enabled = true;

        /// <summary>
        /// This renderer's own copy of its first material, made on first use.
        /// </summary>
        public Material material
        {
            get
            {
                MakeOwn();
                return shared.Length == 0 ? null : shared[0];
            }
            set
            {
                if (shared.Length == 0)
                {
                    shared = new Material[1];
                }
                shared[0] = value;
            }
        }

        /// <summary>
        /// A new array of this renderer's own copies; assigning takes a copy of the array.
        /// </summary>
        public Material[] materials
        {
            get
            {
                MakeOwn();
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); }
        }

        void MakeOwn()
        {
            for (int i = 0; i < shared.Length; i++)
            {
                if (shared[i] != null && shared[i].instanceOf != this)
                {
                    shared[i] = new Material(shared[i], this);
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        internal float fieldOfView = 60f;
        internal float aspect = 16f / 9f;
        internal float nearClipPlane = 0.3f;
        internal float farClipPlane = 1000f;
        internal bool customProjection;
        internal bool customWorldToCamera;
        Matrix4x4 projection;

        /// <summary>
        /// The perspective of the camera's settings until a script sets its own.
        /// </summary>
        public Matrix4x4 projectionMatrix
        {
            get { return customProjection ? projection : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
            set
            {
                projection = value;
                customProjection = true;
            }
        }

        public void ResetProjectionMatrix()
        {
            customProjection = false;
        }

        /// <summary>
        /// The view goes back to following the camera's transform.
        /// </summary>
        public void ResetWorldToCameraMatrix()
        {
            customWorldToCamera = false;
        }
    }

    public static class GL
    {
        internal static bool invertCulling;

        public static void SetRevertBackfacing(bool revertBackFaces)
        {
            invertCulling = revertBackFaces;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioClip : Object
    {
        internal readonly float length;

        internal AudioClip(float length)
        {
            this.length = length;
        }
    }

    /// <summary>
    /// Plays its clip for the clip's length in real time; without a clip nothing plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        bool paused;
        internal float playTime;

        public AudioClip clip { get; set; }

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playTime = 0f;
            paused = false;
            playing = clip != null;
        }

        public void Pause()
        {
            paused = playing;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal override void Advance()
        {
            if (isPlaying)
            {
                playTime += Time.unscaledDeltaTime;
                playing = playTime < clip.length;
            }
        }
    }

    public class AnimationState
    {
        internal bool playing;

        internal string name;
        public float time { get; set; }
        public float length { get; internal set; }
        public float speed { get; set; } = 1f;
    }

    /// <summary>
    /// Plays the clips the host adds, one at a time, once through in the direction of its speed;
    /// a finished clip stops and goes back to its start.
    /// </summary>
    public class Animation : Behaviour
    {
        internal readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return states.TryGetValue(name, out state) ? state : null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                {
                    if (state.playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Stops the other clips. A clip that stands at its end for its direction starts over.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState target = this[animation];
            if (target == null)
            {
                return false;
            }
            foreach (AnimationState state in states.Values)
            {
                if (state != target && state.playing)
                {
                    state.playing = false;
                    state.time = 0f;
                }
            }
            if (target.speed >= 0f && (target.time >= target.length || target.time < 0f))
            {
                target.time = 0f;
            }
            else if (target.speed < 0f && target.time <= 0f)
            {
                target.time = target.length;
            }
            target.playing = true;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                state.playing = false;
                state.time = 0f;
            }
        }

        internal override void Advance()
        {
            foreach (AnimationState state in states.Values)
            {
                if (state.playing)
                {
                    state.time += state.speed * Time.deltaTime;
                    if (state.speed >= 0f ? state.time >= state.length : state.time <= 0f)
                    {
                        state.playing = false;
                        state.time = 0f;
                    }
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>
    /// Keeps the parameters scripts set. No clip moves the root, so root motion is none.
    /// </summary>
    public class Animator : Behaviour
    {
        internal readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        /// <summary>
        /// FNV-1a of the name, the same in every run.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void SetFloat(int id, float value) { parameters[id] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetTrigger(int id) { parameters[id] = true; }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> found = new List<T>();
            foreach (StateMachineBehaviour behaviour in behaviours)
            {
                if (behaviour is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public Vector3 deltaPosition { get { return Vector3.zero; } }

        public Quaternion rootRotation { get { return transform.rotation; } }
    }

    /// <summary>
    /// Straight lines between its keys, flat beyond the first and the last; an empty curve is 0.
    /// </summary>
    public class AnimationCurve
    {
        internal readonly List<Vector2> keys = new List<Vector2>();

        public float Evaluate(float time)
        {
            if (keys.Count == 0)
            {
                return 0f;
            }
            if (time <= keys[0].x)
            {
                return keys[0].y;
            }
            for (int i = 1; i < keys.Count; i++)
            {
                if (time <= keys[i].x)
                {
                    float t = (time - keys[i - 1].x) / (keys[i].x - keys[i - 1].x);
                    return keys[i - 1].y + (keys[i].y - keys[i - 1].y) * t;
                }
            }
            return keys[keys.Count - 1].y;
        }
    }
}
