// Host side of the Unity stand-in (not Unity API): the frame loop Unity would run for the game's objects —
// Awake/OnEnable/Start/Update/OnDestroy, coroutines, Invoke, box triggers and end-of-frame destruction —
// driven by the example and the tests. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 1f / 30f;

        /// <summary>What the stand-ins printed since the last <see cref="Reset"/>.</summary>
        public static readonly List<string> Printed = new List<string>();

        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<BoxCollider> colliders = new List<BoxCollider>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<Tuple<MonoBehaviour, string, float>> invocations = new List<Tuple<MonoBehaviour, string, float>>();
        private static readonly List<Action> nextFrame = new List<Action>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();
        private static int frame, colliderIds;

        public static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Starts an empty world: no objects, time 0, saved prefs read from the given file.</summary>
        public static void Reset(string prefsFile)
        {
            Printed.Clear();
            destroyQueue.Clear();
            behaviours.Clear();
            colliders.Clear();
            routines.Clear();
            invocations.Clear();
            touching.Clear();
            nextFrame.Clear();
            Time.elapsed = 0;
            Time.timeScale = 1;
            PlayerPrefs.Use(prefsFile);
            Resources.cache.Clear();
            HZIncentivizedAd.fetched.Clear();
            Social.localUser.authenticated = false;
            Store.InAppStore.Reset();
        }

        public static void Run(float seconds)
        {
            for (var i = Mathf.RoundToInt(seconds / FixedStep); i > 0; i--)
                Step();
        }

        /// <summary>For the SDK stand-ins: something that happens on the device, outside the game's objects, on the next frame.</summary>
        internal static void AtNextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        /// <summary>
        /// Each step is one frame of fixed length; FixedUpdate and LateUpdate are never called
        /// here, though Unity calls both.
        /// </summary>
        public static void Step()
        {
            Time.elapsed += Time.deltaTime;
            var happening = nextFrame.ToList();
            nextFrame.Clear();
            happening.ForEach(a => a());
            for (var i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            for (int i = 0, n = behaviours.Count; i < n; i++)
            {
                var b = behaviours[i];
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            }
            Resume(false);
            foreach (var call in invocations.Where(c => c.Item3 <= Time.time).ToList())
            {
                invocations.Remove(call);
                if (!call.Item1.destroyed)
                    Call(call.Item1, call.Item2);
            }
            // Triggers come after Update here, while Unity sends OnTriggerEnter and OnTriggerExit
            // from its physics step, before Update; also any two overlapping active boxes count,
            // with no trigger flag or Rigidbody needed as Unity requires.
            Triggers();
            Resume(true);
            foreach (var obj in destroyQueue.ToList())
                Kill(obj);
            destroyQueue.Clear();
            frame++;
        }

        /// <summary>Sends OnApplicationFocus to every active behaviour, as the device would.</summary>
        public static void Focus(bool focus)
        {
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationFocus", focus);
        }

        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var key = Tuple.Create(target.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, flags);
                methods[key] = method;
            }
            if (method != null)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Register(Component component, bool wake)
        {
            var collider = component as BoxCollider;
            if (collider != null)
            {
                collider.id = ++colliderIds;
                colliders.Add(collider);
            }
            var behaviour = component as MonoBehaviour;
            if (behaviour == null)
                return;
            behaviours.Add(behaviour);
            if (wake && component.gameObject.activeInHierarchy)
                Wake(behaviour);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive)
                return;
            // Deactivation only clears the flag and stops coroutines: OnDisable is never sent,
            // unlike Unity, which calls it on each enabled behaviour that goes inactive.
            if (wasActive)
            {
                foreach (var b in go.Hierarchy(true).SelectMany(g => g.components.OfType<MonoBehaviour>()))
                    if (b.enabledCalled)
                    {
                        b.enabledCalled = false;
                        StopCoroutines(b, c => true);
                    }
                return;
            }
            WakeTree(go);
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy)
                    Wake(b);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy)
                    WakeTree(child.gameObject);
        }

        private static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                component.gameObject.components.Remove(component);
                KillComponent(component);
                return;
            }
            go.transform.Link(null);
            foreach (var g in go.Hierarchy(true).ToList())
            {
                foreach (var component in g.components)
                    KillComponent(component);
                g.destroyed = true;
            }
        }

        private static void KillComponent(Component component)
        {
            var b = component as MonoBehaviour;
            if (b != null)
            {
                StopCoroutines(b, c => true);
                invocations.RemoveAll(c => c.Item1 == b);
                // No OnDisable comes before OnDestroy here; Unity sends OnDisable first to a
                // behaviour that was enabled.
                if (b.awoken)
                    Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            var collider = component as BoxCollider;
            if (collider != null)
                colliders.Remove(collider);
            component.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in routines)
                if (c.owner == owner && which(c))
                    c.done = true;
        }

        private static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            var wait = c.routine.Current as WaitForSeconds;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
            c.resumeFrame = frame + 1;
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToList())
                if (!c.done && c.endOfFrame == endOfFrame && c.resumeAt <= Time.time && (endOfFrame || c.resumeFrame <= frame))
                    Advance(c);
            routines.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invocations.Add(Tuple.Create(owner, method, Time.time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(c => c.Item1 == owner && c.Item2 == method);
        }

        private static void Triggers()
        {
            var boxes = colliders.Where(c => c.gameObject.activeInHierarchy)
                .Select(c => Tuple.Create(c, c.WorldMin(), c.WorldMax()))
                .OrderBy(b => b.Item2.z).ToList();
            var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            for (var i = 0; i < boxes.Count; i++)
                for (var j = i + 1; j < boxes.Count && boxes[j].Item2.z < boxes[i].Item3.z; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (a.Item2.x < b.Item3.x && b.Item2.x < a.Item3.x && a.Item2.y < b.Item3.y && b.Item2.y < a.Item3.y)
                        now.Add(a.Item1.id < b.Item1.id ? Tuple.Create(a.Item1, b.Item1) : Tuple.Create(b.Item1, a.Item1));
                }
            var before = touching;
            touching = now;
            foreach (var pair in now.Where(p => !before.Contains(p)))
            {
                Send(pair.Item1, "OnTriggerEnter", pair.Item2);
                Send(pair.Item2, "OnTriggerEnter", pair.Item1);
            }
            foreach (var pair in before.Where(p => !now.Contains(p)))
            {
                Send(pair.Item1, "OnTriggerExit", pair.Item2);
                Send(pair.Item2, "OnTriggerExit", pair.Item1);
            }
        }

        private static void Send(BoxCollider target, string message, BoxCollider other)
        {
            if (target.destroyed || !target.gameObject.activeInHierarchy)
                return;
            foreach (var b in target.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(b, message, other);
        }
    }
}
