using System;
using System.Collections.Generic;

namespace MelreRen
{
    public enum EBlockerActionStepResult
    {
        Continue,
        /// <summary>
        /// The step holds the action until it calls Resume on the blocker it was given.
        /// </summary>
        Wait
    }

    public interface IBlockerActionStep<T1, T2>
    {
        EBlockerActionStepResult OnBlockerState(BlockerAction<T1, T2> blockerAction, T1 arg1, T2 arg2);
    }

    /// <summary>
    /// Runs its steps in priority order (higher first), then the completion callback once every step
    /// has passed.
    /// </summary>
    public class BlockerAction<T1, T2>
    {
        private readonly List<KeyValuePair<int, IBlockerActionStep<T1, T2>>> m_steps = new List<KeyValuePair<int, IBlockerActionStep<T1, T2>>>();
        private Queue<IBlockerActionStep<T1, T2>> m_pendingSteps;
        private Action<T1, T2> m_onAllStepsPassed;
        private T1 m_arg1;
        private T2 m_arg2;

        public void AddStep(IBlockerActionStep<T1, T2> step, int priority = 0)
        {
            m_steps.Insert(m_steps.FindLastIndex(s => s.Key >= priority) + 1, new KeyValuePair<int, IBlockerActionStep<T1, T2>>(priority, step));
        }

        public void Invoke(T1 arg1, T2 arg2, Action<T1, T2> onAllStepsPassed)
        {
            m_arg1 = arg1;
            m_arg2 = arg2;
            m_onAllStepsPassed = onAllStepsPassed;
            m_pendingSteps = new Queue<IBlockerActionStep<T1, T2>>(m_steps.ConvertAll(s => s.Value));
            Resume();
        }

        public void Resume()
        {
            while (m_pendingSteps.Count > 0)
            {
                if (m_pendingSteps.Dequeue().OnBlockerState(this, m_arg1, m_arg2) == EBlockerActionStepResult.Wait)
                    return;
            }

            Action<T1, T2> onAllStepsPassed = m_onAllStepsPassed;
            m_onAllStepsPassed = null;
            onAllStepsPassed?.Invoke(m_arg1, m_arg2);
        }
    }
}
