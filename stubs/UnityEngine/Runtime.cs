// Stands in for Unity's engine (see README.md): time, input, coroutines and the application,
// written from the scripts' calls. The host sets time and input each frame (see Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's step times timeScale: 0 while the game is paused.
        /// </summary>
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Scaled time since the world was started.
        /// </summary>
        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        internal static float unscaledDeltaTime;
    }

    /// <summary>
    /// Names of the keys a script asks for; the host holds them by these names.
    /// </summary>
    public enum KeyCode
    {
        None,
        Return,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        F1,
        F5,
        F6,
        F7,
        F8,
        RightShift,
        LeftShift,
        RightControl,
        LeftControl
    }

    /// <summary>
    /// Keys and the Input Manager's buttons are held by name; axes have values. A key or button is
    /// down in the first frame it is held.
    /// </summary>
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> heldBefore = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key.ToString());
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown(key.ToString());
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        }

        /// <summary>
        /// The axis value the host set, unsmoothed.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A scene load or unload; the host finishes it at the end of the frame.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action work;

        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// A routine of a script: it waits on null for the next frame, on WaitForSeconds for scaled
    /// time, and on an AsyncOperation or another Coroutine until that is done.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waitingFor;
        float resumeTime;
        int steppedFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Called once a frame after Update: ends with its owner, resumes when its wait is over.
        /// </summary>
        internal void Resume()
        {
            if (done || steppedFrame == World.frame)
            {
                return;
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (waitingFor is WaitForSeconds && Time.time < resumeTime
                || waitingFor is AsyncOperation operation && !operation.isDone
                || waitingFor is Coroutine other && !other.done)
            {
                return;
            }
            Step();
        }

        internal void Step()
        {
            steppedFrame = World.frame;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                World.Report(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            waitingFor = routine.Current;
            if (waitingFor is WaitForSeconds wait)
            {
                resumeTime = Time.time + wait.seconds;
            }
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DrivingLesson");

        /// <summary>
        /// The folder for saved settings; the host may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            internal set { dataPath = value; }
        }

        /// <summary>
        /// Asks the host to stop after this frame.
        /// </summary>
        public static void Quit()
        {
            World.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Assets by path. None ship with this project, so only what the host adds is found.
    /// </summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }
}
