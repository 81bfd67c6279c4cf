// Stand-in for Unity's player loop and for the host's side of it: levels, frames, key presses,
// coroutines, invokes, delayed destroys, and the static Time, Input, Debug, Application and
// PlayerPrefs that the game's scripts call. Not the engine: a plain loop that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: name the levels in build order with the code that builds each, press a key
    /// for the next frame, and run frames of a fixed length.
    /// </summary>
    public static class Engine
    {
        public const float FrameLength = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static (string name, Action build)[] levels;
        internal static int loadedLevel, levelToLoad = -1, frameCount;
        internal static double time;
        internal static KeyCode keyDown, nextKey;

        /// <summary>Names the levels and starts afresh at the first one, at time 0.</summary>
        public static void Start(params (string name, Action build)[] buildOrder)
        {
            levels = buildOrder;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1f;
            nextKey = KeyCode.None;
            Load(0);
        }

        public static void PressKey(KeyCode key) => nextKey = key;

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameLength); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// Physics, then Start for the scripts made before this frame, Update, the coroutines and
        /// invokes that are due, and at the end the destroys and the level load.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameLength * Time.timeScale;
            time += Time.deltaTime;
            keyDown = nextKey;
            nextKey = KeyCode.None;
            List<Component> components = scene.FindAll(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Rigidbody body in components.OfType<Rigidbody>())
            {
                body.Step(Time.deltaTime);
            }
            List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().Where(b => b.frame < frameCount).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Live(behaviour) && behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            timers.RemoveAll(t => !t.owner);
            foreach (Timer timer in timers.ToArray())
            {
                if (timers.Contains(timer) && Due(timer.due) && timer.frame < frameCount)
                {
                    if (timer.routine != null)
                    {
                        Resume(timer);
                    }
                    else
                    {
                        timers.Remove(timer);
                        Call(timer.owner, timer.method);
                    }
                }
            }
            foreach ((Object obj, double due) destroy in destroys.FindAll(d => Due(d.due)))
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
            if (levelToLoad >= 0)
            {
                Load(levelToLoad);
            }
            keyDown = KeyCode.None;
        }

        private static bool Due(double due) => due <= time + 1e-4;

        private static bool Live(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>Calls a method without arguments by its name, if the object has it.</summary>
        internal static void Call(Object target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Runs a coroutine up to its next yield; a WaitForSeconds delays it in scaled time.</summary>
        internal static void Resume(Timer timer)
        {
            timers.Remove(timer);
            if (timer.routine.MoveNext())
            {
                WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
                timer.due = time + (wait == null ? 0f : wait.seconds);
                timer.frame = frameCount;
                timers.Add(timer);
            }
        }

        private static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component)
            {
                ((Component)obj).owner.components.Remove((Component)obj);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            while (gameObject.transform.childCount > 0)
            {
                Kill(gameObject.transform.GetChild(0).gameObject);
            }
            gameObject.transform.parent = null;
            gameObject.components.ForEach(c => c.destroyed = true);
            scene.Remove(gameObject);
        }

        private static void Load(int index)
        {
            levelToLoad = -1;
            while (scene.Count > 0)
            {
                Kill(scene[0]);
            }
            destroys.Clear();
            timers.Clear();
            loadedLevel = index;
            Debug.Log("Level: " + levels[index].name + " loaded");
            levels[index].build();
        }
    }

    internal class Timer
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public string method;
        public double due;
        public int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Timer { owner = this, routine = routine });

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Timer { owner = this, method = methodName, due = Engine.time + time, frame = Engine.frameCount });
        }

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>The frame's length scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        /// <summary>True during the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => key == Engine.keyDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loadedLevel;
        public static string loadedLevelName => Engine.levels[Engine.loadedLevel].name;

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
        public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Engine.levels, l => l.name == name));
        public static void Quit() => Debug.Log("Application: quit");
        public static void OpenURL(string url) => Debug.Log("Application: open " + url);
    }

    /// <summary>Kept in memory for as long as the program runs.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> _values = new Dictionary<string, int>();

        public static bool HasKey(string key) => _values.ContainsKey(key);
        public static int GetInt(string key) => _values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => _values[key] = value;
        public static void DeleteAll() => _values.Clear();
    }
}
