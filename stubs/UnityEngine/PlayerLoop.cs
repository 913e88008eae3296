// Stand-in for the Unity engine's player loop (not Unity itself): the host calls Frame to run one
// frame of Start, Update, LateUpdate and coroutines over the objects in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class PlayerLoop {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static int frame;

        public static void Frame(float deltaTime) {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.NextFrame();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && Running(b)).ToList()) {
                b.started = true;
                var routine = Send(b, "Start") as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            foreach (var b in behaviours) if (b.started && Running(b)) Send(b, "Update");
            foreach (var b in behaviours) if (b.started && Running(b)) Send(b, "LateUpdate");
            foreach (var c in coroutines.ToList()) Resume(c);
        }

        private static bool Running(MonoBehaviour b) {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Awaken() {
            foreach (var c in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList()) {
                if (c.awake) continue;
                c.awake = true;
                Send(c, "Awake");
            }
        }

        // Finds a message by name as the engine does: the most derived declaration, public or private.
        internal static object Send(object target, string message, params object[] args) {
            for (var t = target.GetType(); t != null; t = t.BaseType) {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try {
                    return m.Invoke(target, args);
                } catch (TargetInvocationException e) {
                    Console.WriteLine(e.InnerException);
                    return null;
                }
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c) {
            bool more;
            try {
                more = c.routine.MoveNext();
            } catch (Exception e) {
                Console.WriteLine(e);
                more = false;
            }
            if (!more) {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            var seconds = c.routine.Current as WaitForSeconds;
            var realtime = c.routine.Current as WaitForSecondsRealtime;
            if (seconds != null) c.until = Time.time + seconds.seconds;
            if (realtime != null) c.until = Time.realtimeSinceStartup + realtime.seconds;
        }

        private static void Resume(Coroutine c) {
            if (!coroutines.Contains(c)) return;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
                coroutines.Remove(c);
                return;
            }
            if (c.frame == frame) return;
            // A yielded Coroutine or IEnumerator is handled like null here and resumes the next
            // frame. Unity waits until the nested routine finishes.
            var wait = c.routine.Current;
            var custom = wait as CustomYieldInstruction;
            var operation = wait as AsyncOperation;
            if (wait is WaitForSeconds && Time.time < c.until) return;
            if (wait is WaitForSecondsRealtime && Time.realtimeSinceStartup < c.until) return;
            if (custom != null && custom.keepWaiting) return;
            if (operation != null && !operation.isDone) return;
            Step(c);
        }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
    }

    /// <summary>
    /// Yielding this resumes in the next frame's coroutine pass, whereas Unity resumes at the end
    /// of the current frame.
    /// </summary>
    public sealed class WaitForEndOfFrame {
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public abstract class CustomYieldInstruction {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation {
        private readonly Func<bool> done;
        internal AsyncOperation(Func<bool> done) { this.done = done; }
        public bool isDone { get { return done(); } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, while Unity reports values in between as
        /// loading goes on.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
    }
}
