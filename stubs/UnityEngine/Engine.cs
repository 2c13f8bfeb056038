// Stand-in for the Unity engine (UnityEngine): the player loop and the small static services the
// scripts call (Time, Input, Application, Debug, Random, PlayerPrefs). Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The player loop: Awake, Start, then each frame FixedUpdate, physics, Update,
    /// coroutines, tweens and the frame's Destroys.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int suspendAwake;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool quit;

        /// <summary>Empties the scene, for a fresh start.</summary>
        public static void Reset()
        {
            objects.Clear(); components.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            Physics.touching.Clear();
            DG.Tweening.DOTween.KillAll();
            quit = false;
        }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (suspendAwake == 0 && c is MonoBehaviour m && c.gameObject.activeInHierarchy) Awake(m);
        }

        internal static void AwakeTree(GameObject g)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Awake(m);
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
        }

        static void Awake(MonoBehaviour m)
        {
            if (m.awoken) return;
            m.awoken = true;
            Send(m, "Awake");
        }

        /// <summary>Destroyed objects have already left the list, so only activity is left to ask.</summary>
        internal static bool Live(Component c) => c.gameObject.activeInHierarchy;

        /// <summary>Calls the script's message method, public or not, if it has one.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); }
        }

        static void Each(string message)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
                if (m.started && Live(m)) Send(m, message);
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Input.NextFrame();
            foreach (var m in components.OfType<MonoBehaviour>().ToList())
                if (!m.started && Live(m)) { m.started = true; Send(m, "Start"); }
            Each("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Each("Update");
            foreach (var co in coroutines.ToList())
                if (co.owner.gameObject.destroyed || !co.routine.MoveNext()) coroutines.Remove(co);
            DG.Tweening.DOTween.Update(Time.deltaTime);
            foreach (var o in pendingDestroy.ToList())
                if (o is GameObject g && !g.destroyed) Kill(g, true);
            pendingDestroy.Clear();
        }

        static void Kill(GameObject g, bool detach)
        {
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject, false);
            if (detach) g.transform.SetParent(null);
            g.destroyed = true;
            objects.Remove(g);
            components.RemoveAll(c => c.gameObject == g);
        }
    }

    public static class Time
    {
        /// <summary>A fixed step: every frame lasts 0.02 s.</summary>
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void Quit() => Engine.quit = true;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        /// <summary>Set by the start as the pointer moves.</summary>
        public static Vector3 mousePosition;
        /// <summary>The key counts as down during the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>min included, max left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Kept as JSON in one file, so that a save outlives the program.</summary>
    public static class PlayerPrefs
    {
        public static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";

        static Dictionary<string, string> Read() => File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(all));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
