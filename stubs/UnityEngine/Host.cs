// Stand-in for the Unity player: the player loop, time, scene loading, coroutines, input, saved
// preferences and resources. Host is the stand-in's own class (not Unity's): the program that
// plays the scripts registers scenes and assets with it, sets input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Func<bool>, Action>> delayedCalls = new List<KeyValuePair<Func<bool>, Action>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;

        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static Touch[] touches = new Touch[0];
        internal static readonly List<KeyCode> keysUp = new List<KeyCode>();

        /// <summary>The builder creates the scene's objects when the scene of that name loads.</summary>
        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Returned by Resources.Load(name).</summary>
        public static void RegisterResource(string name, Object asset) { resources[name] = asset; }

        /// <summary>A new GameObject that is an asset: it takes no part in the loop and survives scene loads.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.isAsset = true;
            return prefab;
        }

        /// <summary>The key is released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

        /// <summary>Drops every object, sending no messages, and all pending work and state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.all)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(component => component.destroyed = true);
            }
            GameObject.all.Clear();
            Transform.roots.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            delayedCalls.Clear();
            scenes.Clear();
            resources.Clear();
            keysUp.Clear();
            pendingScene = null;
            mousePosition = Vector3.zero;
            mouseHeld = Input.held = false;
            touches = new Touch[0];
            Time.timeScale = 1;
            Application.loadedLevelName = string.Empty;
        }

        public static void Run(float seconds, float frameTime = 0.02f)
        {
            for (float elapsed = 0; elapsed < seconds - 1e-4f; elapsed += frameTime) Frame(frameTime);
        }

        /// <summary>One frame: scene load, input, Start, Update, coroutines, delayed calls, destroys.</summary>
        public static void Frame(float frameTime = 0.02f)
        {
            // Application.isPlaying is true only inside a frame and reads false between frames,
            // unlike a Unity player, where it stays true for the whole run.
            Application.isPlaying = true;
            Time.Advance(frameTime);
            if (pendingScene != null) LoadScene();
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.enabled && behaviour.gameObject.live)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.live && !behaviour.destroyed) behaviour.Send("Update");
            }
            for (int i = coroutines.Count - 1; i >= 0; i--)
            {
                if (i < coroutines.Count) coroutines[i].Step();
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            foreach (KeyValuePair<Func<bool>, Action> call in delayedCalls.ToArray())
            {
                if (!call.Key()) continue;
                delayedCalls.Remove(call);
                call.Value();
            }
            foreach (Object obj in pendingDestroys.ToArray()) Object.DestroyImmediate(obj);
            pendingDestroys.Clear();
            keysUp.Clear();
            Application.isPlaying = false;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.SceneObjects()) behaviours.AddRange(gameObject.GetComponents<MonoBehaviour>());
            return behaviours;
        }

        private static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject gameObject in GameObject.SceneObjects()) gameObject.DestroyNow();
            Application.loadedLevelName = name;
            Action builder;
            if (scenes.TryGetValue(name, out builder)) builder();
            if (pendingOperation != null) pendingOperation.isDone = true;
            pendingOperation = null;
        }
    }

    public static class Time
    {
        private static double scaledTime;
        private static double realTime;

        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)scaledTime; } }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub; in Unity it defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        internal static double preciseTime { get { return scaledTime; } }
        internal static double preciseRealTime { get { return realTime; } }
        internal static int frameCount { get; private set; }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            realTime += frameTime;
            scaledTime += deltaTime;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>True while the player loop runs a frame; false for editor tools.</summary>
        public static bool isPlaying { get; internal set; }

        /// <summary>Takes effect at the next frame.</summary>
        public static void LoadLevel(string name) { Host.pendingScene = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            Host.pendingOperation = new AsyncOperation();
            return Host.pendingOperation;
        }
    }

    public class YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 to 1 when the scene loads, whereas Unity's AsyncOperation reports
        /// values in between while loading.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Runs to its first yield at once, then on later frames: null waits a frame, WaitForSeconds
    /// game time, an AsyncOperation or Coroutine its end, a nested IEnumerator runs in place.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        private object waitingFor;
        private double resumeAt;
        private int yieldFrame;

        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner };
            coroutine.routines.Push(routine);
            coroutine.Advance();
            if (!coroutine.done) Host.coroutines.Add(coroutine);
            return coroutine;
        }

        internal void Step()
        {
            if (done || Time.frameCount <= yieldFrame) return;
            AsyncOperation operation = waitingFor as AsyncOperation;
            Coroutine other = waitingFor as Coroutine;
            if (waitingFor is WaitForSeconds && Time.preciseTime < resumeAt - 1e-6) return;
            if ((operation != null && !operation.isDone) || (other != null && !other.done)) return;
            Advance();
        }

        private void Advance()
        {
            while (routines.Count > 0)
            {
                IEnumerator top = routines.Peek();
                if (!top.MoveNext())
                {
                    routines.Pop();
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    routines.Push((IEnumerator)top.Current);
                    continue;
                }
                waitingFor = top.Current;
                yieldFrame = Time.frameCount;
                WaitForSeconds wait = waitingFor as WaitForSeconds;
                if (wait != null) resumeAt = Time.preciseTime + wait.seconds;
                return;
            }
            done = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Host.resources.TryGetValue(path, out asset) ? asset : null;
        }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain settable fields fixed at 960 by 640 in this stub; Unity's Screen.width and height
        /// report the real screen and cannot be assigned.
        /// </summary>
        public static int width = 960;
        public static int height = 640;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The state the host set for this frame.</summary>
    public static class Input
    {
        internal static bool held;
        private static bool wasHeld;
        private static readonly List<KeyCode> released = new List<KeyCode>();

        internal static void BeginFrame()
        {
            wasHeld = held;
            held = Host.mouseHeld;
            released.Clear();
            released.AddRange(Host.keysUp);
        }

        public static Vector3 mousePosition { get { return Host.mousePosition; } }
        /// <summary>
        /// Only button 0 is tracked, so any other button always reads false here, unlike Unity,
        /// which also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static Touch[] touches { get { return Host.touches; } }
        public static int touchCount { get { return Host.touches.Length; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
    }
}
