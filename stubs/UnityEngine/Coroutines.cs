// Stand-in for Unity's coroutine types (engine core module): Coroutine, YieldInstruction, WaitForSeconds (scaled
// time), WaitForSecondsRealtime (unscaled time), WaitForEndOfFrame, and the scheduler that resumes coroutines from
// the frame loop: `yield return null` waits one frame, a nested IEnumerator or a Coroutine is waited for, an
// AsyncOperation until it is done. Coroutines end with their MonoBehaviour or when its object is deactivated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Start runs a routine at once up to its first yield, and Advance stores what it waits for in
    /// the Coroutine's Kind, Until, Frame, Op or On fields. Run, called with false for the Update
    /// phase or true for the end-of-frame phase, resumes each coroutine whose wait is over and then
    /// drops every finished one from Active. A coroutine waiting on another is resumed directly
    /// from Finish when that one ends; Stop only marks Done, so removal waits for the next Run.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Here WaitForSecondsRealtime derives from YieldInstruction and the scheduler matches it by
    /// type; in Unity it is a CustomYieldInstruction, an IEnumerator that reports keepWaiting.
    /// </summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind { None, Frame, Seconds, Realtime, EndOfFrame, Async, Routine }

        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal string MethodName;
        internal bool Done;
        internal WaitKind Kind;
        internal double Until;
        internal int Frame;
        internal AsyncOperation Op;
        internal Coroutine On;
        internal readonly List<Coroutine> Waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }

    internal static class CoroutineRunner
    {
        private const double Epsilon = 1e-5;
        private static readonly List<Coroutine> Active = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            Active.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co) => co.Done = true;

        internal static void StopAll(MonoBehaviour owner) => StopMatching(owner, _ => true);

        internal static void StopMatching(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in Active)
            {
                if (ReferenceEquals(co.Owner, owner) && match(co)) co.Done = true;
            }
        }

        internal static void Clear() => Active.Clear();

        // Runs the coroutine up to its next yield and records what it waits for.
        private static void Advance(Coroutine co)
        {
            while (!co.Done)
            {
                bool more;
                try
                {
                    more = co.Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co.Done) return;
                if (!more)
                {
                    Finish(co);
                    return;
                }

                int frame = Time.frameCount;
                switch (co.Routine.Current)
                {
                    case WaitForSeconds w:
                        co.Kind = Coroutine.WaitKind.Seconds;
                        co.Until = Time.timeD + w.seconds;
                        co.Frame = frame;
                        return;
                    case WaitForSecondsRealtime r:
                        co.Kind = Coroutine.WaitKind.Realtime;
                        co.Until = Time.unscaledTimeD + r.waitTime;
                        co.Frame = frame;
                        return;
                    case WaitForEndOfFrame _:
                        co.Kind = Coroutine.WaitKind.EndOfFrame;
                        co.Frame = EngineLoop.BeforeEndOfFrame ? frame : frame + 1;
                        return;
                    case Coroutine other:
                        if (other.Done) continue;
                        WaitFor(co, other);
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        co.Kind = Coroutine.WaitKind.Async;
                        co.Op = op;
                        return;
                    case IEnumerator nested:
                        var child = Start(co.Owner, nested, null);
                        if (child.Done) continue;
                        WaitFor(co, child);
                        return;
                    default: // null and anything else: the next frame
                        co.Kind = Coroutine.WaitKind.Frame;
                        co.Frame = frame + 1;
                        return;
                }
            }
        }

        private static void WaitFor(Coroutine co, Coroutine other)
        {
            co.Kind = Coroutine.WaitKind.Routine;
            co.On = other;
            other.Waiters.Add(co);
        }

        private static void Finish(Coroutine co)
        {
            co.Done = true;
            foreach (Coroutine w in co.Waiters.ToArray())
            {
                if (w.Done || w.On != co) continue;
                w.Kind = Coroutine.WaitKind.None;
                w.On = null;
                Advance(w);
            }
        }

        // Resumes the coroutines whose wait is over: the Update phase (endOfFrame false) or the end-of-frame phase.
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in Active.ToArray())
            {
                if (co.Done) continue;
                if (Object.IsNull(co.Owner))
                {
                    co.Done = true;
                    continue;
                }
                bool ready;
                switch (co.Kind)
                {
                    case Coroutine.WaitKind.Frame:
                        ready = !endOfFrame && Time.frameCount >= co.Frame;
                        break;
                    case Coroutine.WaitKind.Seconds:
                        ready = !endOfFrame && Time.frameCount > co.Frame && Time.timeD + Epsilon >= co.Until;
                        break;
                    case Coroutine.WaitKind.Realtime:
                        ready = !endOfFrame && Time.frameCount > co.Frame && Time.unscaledTimeD + Epsilon >= co.Until;
                        break;
                    case Coroutine.WaitKind.EndOfFrame:
                        ready = endOfFrame && Time.frameCount >= co.Frame;
                        break;
                    case Coroutine.WaitKind.Async:
                        ready = !endOfFrame && co.Op.isDone;
                        break;
                    case Coroutine.WaitKind.Routine:
                        ready = !endOfFrame && co.On.Done;
                        break;
                    default:
                        ready = false;
                        break;
                }
                if (!ready) continue;
                co.Kind = Coroutine.WaitKind.None;
                co.On = null;
                co.Op = null;
                Advance(co);
            }
            Active.RemoveAll(c => c.Done);
        }
    }
}
