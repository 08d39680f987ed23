// Stands in for the Unity engine's player loop. Host side: the scene builders by name, one frame
// with the touches that the host hands to it, and the active objects for the host to show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string sceneToLoad;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
        }

        public static IEnumerable<GameObject> ActiveObjects() { return objects.Where(o => o.activeInHierarchy); }

        internal static IEnumerable<T> Components<T>() { return ActiveObjects().SelectMany(o => o.components).OfType<T>(); }

        internal static IEnumerable<Collider2D> Colliders() { return Components<Collider2D>().Where(c => c.enabled); }

        // Runs the coroutine to its next yield; a WaitForSeconds holds it until that much frame time has passed.
        internal static void Run(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext()) return;
            c.resumeAt = Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            coroutines.Add(c);
        }

        public static void Frame(params Touch[] frameTouches)
        {
            Time.time += Time.deltaTime;
            Input.touches = frameTouches;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");

            // Coroutines stop here only once their owner's object is removed; Unity also stops
            // them when that object is deactivated.
            foreach (Coroutine c in coroutines.ToList())
                if (!objects.Contains(c.owner.gameObject)) coroutines.Remove(c);
                else if (Time.time >= c.resumeAt) Run(c);

            List<Collider2D> cs = Colliders().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            // Only OnTriggerEnter2D is sent, for a pair with a trigger; unlike Unity, no
            // Rigidbody2D is needed and no stay or exit message follows.
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if ((cs[i].isTrigger || cs[j].isTrigger) && cs[i].Overlaps(cs[j]))
                    {
                        now.Add((cs[i], cs[j]));
                        if (touching.Contains((cs[i], cs[j])) || touching.Contains((cs[j], cs[i]))) continue;
                        foreach (MonoBehaviour b in cs[i].gameObject.components.OfType<MonoBehaviour>()) Call(b, "OnTriggerEnter2D", cs[j]);
                        foreach (MonoBehaviour b in cs[j].gameObject.components.OfType<MonoBehaviour>()) Call(b, "OnTriggerEnter2D", cs[i]);
                    }
            touching = now;

            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();

            if (sceneToLoad == null) return;
            string name = sceneToLoad;
            sceneToLoad = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Console.WriteLine($"Scene '{name}' couldn't be loaded: it is not in the build");
                return;
            }
            objects.RemoveAll(o => !o.keep);
            build();
        }

        static List<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>().ToList(); }

        // The scripts' messages are private, so they are found by name; an exception in one is logged and the frame goes on.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }
}
