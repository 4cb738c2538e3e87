using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

#pragma warning disable 1591

namespace DG.Tweening
{
    public static class DOTweenCYInstruction
    {
        // ===================================== CLASSES ----------------------------------------------------

        /// <summary>
        /// Waits until the tween is killed or complete.
        /// Can be used inside a Coroutine as a yield
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                // A killed tween stops the wait as well, so reaching the next step does not prove
                // the tween completed.
                get { return t.active && !t.IsComplete(); }
            }

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>
        /// Waits until the tween is killed or back to its initial state (also waiting if delayed)
        /// Can be used inside a Coroutine as a yield
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                // Keeps waiting while the tween has not played yet or is still past the start of
                // its first loop. Killing the tween also stops the wait.
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>
        /// Waits until the tween is killed
        /// Can be used inside a Coroutine as a yield
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                get { return t.active; }
            }

            public WaitForKill(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>
        /// Waits until the tween has completed the given number of loops
        /// Can be used inside a Coroutine as a yield
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public override bool keepWaiting
            {
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }
        }

        /// <summary>
        /// Waits until the tween's position has reached the given value.
        /// Can be used inside a Coroutine as a yield
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public override bool keepWaiting
            {
                // Position is scaled by loops completed + 1, e.g. position 0.5 after 2 finished
                // loops counts as 1.5.
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }
        }

        /// <summary>
        /// Waits until the tween has started playing.
        /// Can be used inside a Coroutine as a yield
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                get { return t.active && !t.playedOnce; }
            }

            public WaitForStart(Tween tween)
            {
                t = tween;
            }
        }
    }
}
