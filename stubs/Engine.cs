// Stand-in for the Unity engine, not Unity: the running scene, the scenes' layouts and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new();
        public static List<GameObject> Objects = new();
        public static string Scene;
        public static bool Running = true;
        internal static string Pending;
        static HashSet<MonoBehaviour> Started = new();
        static List<(IEnumerator routine, double wake)> Routines = new();
        static double Now;

        public static void Load(string name)
        {
            Objects.Clear();
            Started.Clear();
            Routines.Clear();
            Pending = null;
            Scenes[Scene = name]();
        }

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Objects.Remove(prefab);
            return prefab;
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                Routines.Add((routine, Now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Frame(float deltaTime)
        {
            if (!Running)
                return;
            Time.deltaTime = deltaTime;
            Now += deltaTime;
            var behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(Started.Add).ToList())
                Call(behaviour, "Start");
            // Here FixedUpdate runs once per frame whatever deltaTime is, whereas Unity calls it
            // on its fixed timestep, zero or more times a frame.
            foreach (var method in new[] { "FixedUpdate", "Update" })
                foreach (var behaviour in behaviours)
                    Call(behaviour, method);
            foreach (var due in Routines.Where(r => r.wake <= Now).ToList())
            {
                Routines.Remove(due);
                Run(due.routine);
            }
            if (Pending != null)
                Load(Pending);
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            if (Objects.Contains(behaviour.gameObject))
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
