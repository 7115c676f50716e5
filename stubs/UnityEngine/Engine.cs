// Stand-in for the Unity engine: the loop (Engine, the stand-in's own class), time, input, random
// numbers, logging and scene loading. Not Unity's code; only what the scripts and the player call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pendingScene;
        internal static string sceneName = "";
        internal static int frameCount;
        internal static bool tapNext, tapNow;
        internal static HashSet<string> keysNext = new HashSet<string>(), keysNow = new HashSet<string>();

        /// <summary>Root objects, those kept across loads included, in creation order.</summary>
        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        /// <summary>What SceneManager.LoadScene(name) builds, in place of Unity's scene file.</summary>
        public static void Register(string scene, Action build) => builders[scene] = build;

        public static void Tap() => tapNext = true;
        public static void Press(string key) => keysNext.Add(key);

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            tapNow = tapNext;
            tapNext = false;
            (keysNow, keysNext) = (keysNext, new HashSet<string>());
            foreach (var behaviour in behaviours.ToList())
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            foreach (var behaviour in behaviours.ToList())
                if (behaviour.started && Live(behaviour))
                    behaviour.Call("Update");
            foreach (var behaviour in behaviours.ToList())
                if (!behaviour.destroyed)
                    behaviour.RunCoroutines();
            foreach (var due in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(due);
                DestroyNow(due.obj);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                foreach (var root in Roots.Where(o => !o.kept))
                    DestroyNow(root);
                sceneName = scene;
                builders[scene]();
            }
            tapNow = false;
            keysNow.Clear();
            frameCount++;
        }

        /// <summary>Drops every object, PlayerPrefs, time, input and scene, for tests.</summary>
        public static void Reset()
        {
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            doomed.Clear();
            PlayerPrefs.values.Clear();
            pendingScene = null;
            sceneName = "";
            frameCount = 0;
            tapNext = tapNow = false;
            keysNext.Clear();
            keysNow.Clear();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Load(string scene)
        {
            if (!builders.ContainsKey(scene))
                throw new ArgumentException("Scene '" + scene + "' couldn't be loaded: it is not registered");
            pendingScene = scene;
        }

        internal static void DestroyLater(GameObject obj, float t)
        {
            if (obj != null)
                doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(GameObject obj)
        {
            if (obj.destroyed)
                return;
            foreach (var child in obj.transform.children.ToList())
                DestroyNow(child.gameObject);
            obj.transform.parentTransform?.children.Remove(obj.transform);
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // Instantiate: copies the tree at the root, named "<name>(Clone)".
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, null, map);
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                component.Remap(o => map.TryGetValue(o, out var mapped) ? mapped : o);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var transform = (Transform)source.transform.Clone();
            transform.parentTransform = parent;
            transform.children = new List<Transform>();
            parent?.children.Add(transform);
            var copy = new GameObject(source.name, transform) { active = source.active };
            map[source] = copy;
            map[source.transform] = transform;
            foreach (var component in source.components.Skip(1))
            {
                var clone = (Component)component.Clone();
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, transform, map);
            return copy;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Counts frames at a fixed 60 per second, so 90 frames give 1.5, unlike Unity, where time
        /// is measured.
        /// </summary>
        public static float time => Engine.frameCount / 60f;
        /// <summary>
        /// Fixed at 1/60, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) => Engine.keysNow.Contains(name);
        /// <summary>
        /// Only button 0 reports, and only in the frame after Engine.Tap; Unity reports buttons 0,
        /// 1 and 2 from the mouse.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.tapNow;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>minInclusive up to maxExclusive - 1; minInclusive when the range is empty.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error instead of Unity's console and log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Application
    {
        /// <summary>
        /// The program's base directory without a trailing separator, unlike Unity, where it is the
        /// project's Assets folder in the Editor.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
