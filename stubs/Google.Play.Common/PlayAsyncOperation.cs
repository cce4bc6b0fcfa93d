// Stand-in for Google Play Common's PlayAsyncOperation and VoidResult: an operation that completes on the next frame; yieldable in a coroutine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google.Play.Common
{
    /// <summary>
    /// An operation finishes on the next engine frame and succeeds when its error equals the type's
    /// default.
    /// </summary>
    public class VoidResult { }

    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        readonly TResult result;
        readonly TError error;

        internal PlayAsyncOperation(TResult result, TError error)
        {
            this.result = result;
            this.error = error;
            StandInEngine.Frame += Finish;
        }

        public bool IsDone { get; private set; }

        public bool IsSuccessful => IsDone && EqualityComparer<TError>.Default.Equals(error, default);

        public TError Error => IsDone ? error : default;

        public override bool keepWaiting => !IsDone;

        public TResult GetResult()
        {
            if (!IsSuccessful) throw new InvalidOperationException("GetResult called on an operation that did not succeed: " + Error);
            return result;
        }

        void Finish()
        {
            StandInEngine.Frame -= Finish;
            IsDone = true;
        }
    }
}
