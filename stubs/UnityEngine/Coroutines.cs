// Stand-in for the Unity engine: coroutines (Coroutine, YieldInstruction, WaitForSeconds, CustomYieldInstruction, AsyncOperation) and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal double resumeAt;
        internal bool done;
        internal int steppedFrame = -1;
    }

    /// <summary>Scaled time: a timeScale of 0 holds it.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly Func<bool> check;
        internal AsyncOperation(Func<bool> isDone) { check = isDone; }
        public bool isDone => check == null || check();
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Runs coroutines: first step at StartCoroutine, then once a frame after Update.</summary>
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            running.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Func<Coroutine, bool> which)
        {
            foreach (var co in running.Where(which).ToArray()) { co.done = true; running.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Engine.frame;
            co.waitFor = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.done) return;
            if (!more)
            {
                co.done = true; running.Remove(co);
                foreach (var parent in running.Where(p => p.waitFor == co && !p.done).ToArray()) Step(parent); // resumes at once, as in Unity
                return;
            }
            // A value of none of these types, null included, leaves waitFor empty, so the routine
            // resumes on the next frame's pass; no other yield instruction gets timing of its own
            // here, unlike Unity's waits for the end of the frame or the fixed update.
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.resumeAt = Time.now + w.seconds; co.waitFor = w; break;
                case Coroutine c: co.waitFor = c; break;
                case CustomYieldInstruction c: co.waitFor = c; break;
                case AsyncOperation a: co.waitFor = a; break;
                case IEnumerator nested: co.waitFor = Start(co.owner, nested, null); break;
            }
        }

        static bool Ready(Coroutine co)
        {
            try
            {
                switch (co.waitFor)
                {
                    case WaitForSeconds _: return Time.now >= co.resumeAt - 1e-9;
                    case Coroutine c: return c.done;
                    case CustomYieldInstruction c: return !c.keepWaiting;
                    case AsyncOperation a: return a.isDone;
                    default: return true;
                }
            }
            catch (Exception e) { Debug.LogException(e); return true; }
        }

        /// <summary>The per-frame pass.</summary>
        internal static void Run()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done) continue;
                if (Object.IsNull(co.owner)) { co.done = true; running.Remove(co); continue; }
                if (co.steppedFrame == Engine.frame || !Ready(co)) continue;
                Step(co);
            }
        }
    }
}
