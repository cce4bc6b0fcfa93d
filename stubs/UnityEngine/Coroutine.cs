// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) => m_seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Like Unity's, a custom instruction is an IEnumerator: the coroutine runs it as a nested one until keepWaiting is false.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_running = new List<Coroutine>();
        static long s_yields;

        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        bool m_done, m_endOfFrame, m_ownsAwaited;
        double m_resumeAt;
        int m_frame;
        long m_yield;
        Coroutine m_awaiting;
        List<Coroutine> m_waiters;

        /// <summary>
        /// Start itself runs the routine whether or not the owner is active, unlike Unity's
        /// StartCoroutine, which refuses to start a coroutine on an inactive object and logs an
        /// error.
        /// </summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_owner = owner, m_routine = routine };
            s_running.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopWhere(Predicate<Coroutine> match)
        {
            foreach (var co in s_running.ToArray()) if (match(co)) co.Stop();
        }

        internal void Stop()
        {
            m_done = true;
            if (m_ownsAwaited) m_awaiting?.Stop();
        }

        // Runs the routine to its next yield and notes what it waits for; a nested routine starts at once and is awaited.
        void Advance()
        {
            while (!m_done)
            {
                object yielded;
                try
                {
                    if (!m_routine.MoveNext()) { Finish(); return; }
                    yielded = m_routine.Current;
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_owner);
                    Finish();
                    return;
                }
                (m_frame, m_yield, m_endOfFrame) = (Time.frameCount, ++s_yields, yielded is WaitForEndOfFrame);
                m_resumeAt = yielded is WaitForSeconds wait ? Time.timeAsDouble + wait.m_seconds : 0;
                var awaited = yielded as Coroutine;
                m_ownsAwaited = awaited is null && yielded is IEnumerator;
                if (m_ownsAwaited) awaited = Start(m_owner, (IEnumerator)yielded);
                if (awaited is null) return;
                if (awaited.m_done) continue;
                m_awaiting = awaited;
                (awaited.m_waiters ??= new List<Coroutine>()).Add(this);
                return;
            }
        }

        void Finish()
        {
            m_done = true;
            if (m_waiters == null) return;
            foreach (var waiter in m_waiters)
            {
                if (waiter.m_done || waiter.m_awaiting != this) continue;
                waiter.m_awaiting = null;
                waiter.Advance();
            }
        }

        // One coroutine phase of a frame: resumes those whose wait is over; a yield made during this phase waits for a later one.
        internal static void Run(bool endOfFrame)
        {
            long stamp = s_yields;
            foreach (var co in s_running.ToArray())
            {
                if (co.m_done || co.m_awaiting is not null || co.m_endOfFrame != endOfFrame || co.m_yield > stamp) continue;
                if (!endOfFrame && (co.m_frame >= Time.frameCount || Time.timeAsDouble < co.m_resumeAt)) continue;
                co.Advance();
            }
            s_running.RemoveAll(co => co.m_done);
        }
    }
}
