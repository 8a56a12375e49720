// Stand-in for the Unity engine (UnityEngine): coroutines, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal Coroutine sub;            // a yielded IEnumerator running as a sub-coroutine
        internal bool done;
        internal Wait wait;
        internal object operation;         // the AsyncOperation or CustomYieldInstruction waited on
        internal float resumeAt;
        internal int waitFrame;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    internal enum Wait { NextFrame, Seconds, EndOfFrame, FixedUpdate, Coroutine, Operation }

    internal static class Scheduler
    {
        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float due, rate;
        }

        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();

        internal static void Reset()
        {
            running.Clear();
            invocations.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName, Coroutine parent)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (parent != null) parent.sub = coroutine;
            running.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            if (Object.IsNull(c.owner) || !c.owner.gameObject.activeInHierarchy) { Stop(c); return; }
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                EngineHost.Report(e);
                Stop(c);
                return;
            }
            if (c.done) return;
            if (more) Await(c, c.routine.Current);
            else Finish(c);
        }

        static void Await(Coroutine c, object instruction)
        {
            c.waitFrame = Time.frameCount;
            c.wait = Wait.NextFrame;
            switch (instruction)
            {
                case WaitForSeconds w:
                    c.wait = Wait.Seconds;
                    c.resumeAt = Time.time + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.wait = Wait.EndOfFrame;
                    break;
                case WaitForFixedUpdate _:
                    c.wait = Wait.FixedUpdate;
                    break;
                case Coroutine other:
                    WaitFor(c, other);
                    break;
                case AsyncOperation _:
                case CustomYieldInstruction _:
                    c.wait = Wait.Operation;
                    c.operation = instruction;
                    break;
                case IEnumerator nested:
                    WaitFor(c, Start(c.owner, nested, null, c));
                    break;
            }
        }

        static void WaitFor(Coroutine c, Coroutine other)
        {
            if (other == null || other.done) return;
            c.wait = Wait.Coroutine;
            other.waiters.Add(c);
        }

        // A coroutine waiting on a finished one resumes at once.
        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            foreach (Coroutine waiter in c.waiters.ToArray())
                if (waiter.wait == Wait.Coroutine) Step(waiter);
        }

        static void Stop(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            running.Remove(c);
            if (c.sub != null) Stop(c.sub);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running.ToArray())
                if (ReferenceEquals(c.owner, owner) && match(c)) Stop(c);
        }

        // Resumes the coroutines whose wait ends in this phase of the frame (NextFrame = after Update).
        internal static void Resume(Wait phase)
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && IsReady(c, phase)) Step(c);
        }

        static bool IsReady(Coroutine c, Wait phase)
        {
            if (phase != Wait.NextFrame) return c.wait == phase;
            if (c.waitFrame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case Wait.NextFrame: return true;
                case Wait.Seconds: return Time.time >= c.resumeAt;
                case Wait.Operation:
                    return c.operation is AsyncOperation operation ? operation.isDone : !((CustomYieldInstruction)c.operation).keepWaiting;
                default: return false;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float rate) =>
            invocations.Add(new Invocation { owner = owner, methodName = methodName, due = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string methodName) =>
            invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));

        internal static bool IsInvoking(MonoBehaviour owner, string methodName) =>
            invocations.Exists(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));

        internal static void RunInvokes()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (!invocations.Contains(i) || Time.time < i.due) continue;
                if (i.rate > 0f) i.due += i.rate;
                else invocations.Remove(i);
                MethodInfo method = Messages.FindMethod(i.owner.GetType(), i.methodName, false);
                if (method == null) Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.methodName} couldn't be called.");
                else Messages.Call(i.owner, method);
            }
        }
    }
}
