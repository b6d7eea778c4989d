// Stand-in for Unity's UnityEngine, which can't be had here: the engine's part that the host drives
// (scenes, frames, messages, screen, input) and the engine services that the game calls. There is no
// device and no browser: levels, links and the quit are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    /// <summary>
    /// Plays the scenes that the host registers: loads them, runs their frames and delivers Unity's
    /// messages (Awake, Start, Update, OnApplicationQuit), private or protected, by reflection.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string levelToLoad;
        internal static bool quitting;

        public static bool IsRunning { get; private set; }

        public static IReadOnlyList<GameObject> Objects
        {
            get { return scene; }
        }

        /// <summary>
        /// Registers the code that builds a scene's objects, as the editor's scene file would hold them.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return scenes.ContainsKey(name);
        }

        /// <summary>
        /// An object that stays out of the scene, for Object.Instantiate to clone.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        public static void Start(string name)
        {
            quitting = false;
            IsRunning = true;
            Load(name);
        }

        /// <summary>
        /// One frame: Start for the behaviours not yet started, then Update, each while its object is
        /// active; then the level asked for loads, or the game quits.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf && behaviour.started)
                {
                    Send(behaviour, "Update");
                }
            }
            if (levelToLoad != null)
            {
                Load(levelToLoad);
            }
            if (quitting)
            {
                Quit();
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "OnApplicationQuit");
            }
            IsRunning = false;
            Console.WriteLine("quit");
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Send(behaviour, "Awake");
            }
        }

        private static void Load(string name)
        {
            levelToLoad = null;
            scene = new List<GameObject>();
            scenes[name]();
            Console.WriteLine("level loaded: " + name);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                                 | BindingFlags.DeclaredOnly;
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, flags, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public static class Application
    {
        private static string dataPath = Path.GetFullPath("saves");

        public static RuntimePlatform platform { get; set; }

        /// <summary>
        /// The save folder, made when it is asked for: ./saves unless set.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath).FullName; }
            set { dataPath = value; }
        }

        /// <summary>
        /// The scene is replaced at the end of the frame; a level with no scene here is only printed.
        /// </summary>
        public static void LoadLevel(string name)
        {
            if (Engine.HasScene(name))
            {
                Engine.levelToLoad = name;
            }
            else
            {
                Console.WriteLine("level asked for: " + name + " (no such scene here)");
            }
        }

        public static void Quit()
        {
            Engine.quitting = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    /// <summary>
    /// The mouse (button 0) and the keys as the host sets them for the frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool mouseButtonHeld { get; set; }
        public static bool mouseButtonUp { get; set; }
        public static KeyCode keyDown { get; set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseButtonHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseButtonUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest active object with a collider within the distance along the ray (+z). The
        /// game's planes face the camera, so a collider covers 10 * localScale.x by 10 * localScale.z.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            float nearest = distance;
            foreach (GameObject item in Engine.scene)
            {
                Transform target = item.transform;
                float depth = target.position.z - ray.origin.z;
                if (item.activeSelf && item.GetComponent<Collider>() != null && depth >= 0 && depth <= nearest
                    && Math.Abs(ray.origin.x - target.position.x) <= 5 * target.localScale.x
                    && Math.Abs(ray.origin.y - target.position.y) <= 5 * target.localScale.z)
                {
                    nearest = depth;
                    hit.transform = target;
                }
            }
            return hit.transform != null;
        }
    }
}
