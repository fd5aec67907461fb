// Stand-in for the Unity engine (not the real engine): the frame loop that a host program drives,
// with Start, FixedUpdate, Update, Invoke, LateUpdate, destroys and scene loads in the engine's order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
            public long order;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly HashSet<Object> kept = new HashSet<Object>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static long invokeOrder;
        internal static int? sceneToLoad;
        static float fixedTime;

        /// <summary>Every object in the scene, inactive ones too, oldest first.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Takes every object away and sets time back, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) remove(o);
            invokes.Clear();
            destroys.Clear();
            kept.Clear();
            started.Clear();
            sceneToLoad = null;
            Time.time = fixedTime = 0;
            Time.timeScale = AudioListener.volume = 1;
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
        }

        /// <summary>One frame of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // Only Start, FixedUpdate, Update and LateUpdate are sent here. This stub never calls
            // Awake or OnEnable, unlike Unity, which calls both on its scripts.
            foreach (var s in scripts().Where(s => !started.Contains(s)))
            {
                started.Add(s);
                send(s, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
                foreach (var s in scripts().Where(started.Contains)) send(s, "FixedUpdate");
            foreach (var s in scripts().Where(started.Contains)) send(s, "Update");
            runInvokes();
            foreach (var s in scripts().Where(started.Contains)) send(s, "LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                remove(d.obj);
            }
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (var o in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList()) remove(o);
                SceneManagement.SceneManager.builders[index]();
            }
        }

        static IEnumerable<MonoBehaviour> scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        static void runInvokes()
        {
            while (true)
            {
                invokes.RemoveAll(i => i.target.destroyed);
                var next = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault();
                if (next == null) return;
                if (next.repeat > 0) next.due += next.repeat;
                else invokes.Remove(next);
                var method = next.target.GetType().GetMethod(next.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (method == null) Console.WriteLine("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
                else call(next.target, method, null);
            }
        }

        static void send(MonoBehaviour script, string name)
        {
            var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null && !script.destroyed) call(script, method, null);
        }

        /// <summary>Runs a script's method; an exception is printed, as the engine's console does, and the frame goes on.</summary>
        internal static void call(MonoBehaviour script, MethodInfo method, object[] args)
        {
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + script.GetType().Name + "." + method.Name + ")");
            }
        }

        static void remove(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.destroyed = true;
            foreach (var child in go.transform.children.ToList()) remove(child.gameObject);
            foreach (var component in go.components) component.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
            kept.Remove(go);
        }
    }
}
