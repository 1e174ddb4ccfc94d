using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Contains various <see cref="CustomYieldInstruction"/> objects that you can yield to wait for specific <see cref="Tween"/> events.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Yield this to wait until the <see cref="Tween"/> has reached its completion (for looped tweens this means waiting until all loops are done)
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;
            /// <summary>
            /// Also stops waiting once the tween is killed (no longer active), so the coroutine
            /// never hangs on a tween that will not complete.
            /// </summary>
            public override bool keepWaiting { get { return t.active && !t.IsComplete(); } }
        }

        /// <summary>
        /// Yield this to wait until the <see cref="Tween"/> has rewinded
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;
            /// <summary>
            /// Ends only after the tween has played once and position times (completed loops + 1)
            /// is back to zero; e.g. position 0.5 after two loops gives 1.5, so it keeps waiting.
            /// </summary>
            public override bool keepWaiting { get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); } }
        }

        /// <summary>
        /// Yield this to wait until the <see cref="Tween"/> has been killed
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;
            /// <summary>
            /// Waits on the active flag alone, because killing a tween clears it.
            /// </summary>
            public override bool keepWaiting { get { return t.active; } }
        }

        /// <summary>
        /// Yield this to wait until the <see cref="Tween"/> has reached the given amount of loops.
        /// <para>BEWARE: the amount of loops is only updated BEFORE an actual new loop is started,
        /// so OnStepComplete will be called BEFORE the elapsedLoops argument is actually updated to its new amount</para>
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;
            /// <summary>
            /// Compares against the loop count, which updates only when the next loop begins; a
            /// kill also ends the wait.
            /// </summary>
            public override bool keepWaiting { get { return t.active && t.CompletedLoops() < elapsedLoops; } }
        }

        /// <summary>
        /// Yield this to wait until the <see cref="Tween"/> has reached the position (loops included, delays excluded) specified
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;
            /// <summary>
            /// Compares position × (completed loops + 1) with the target; e.g. position 0.4 with
            /// one completed loop gives 0.8.
            /// </summary>
            public override bool keepWaiting { get { return t.active && !(t.position * (t.CompletedLoops() + 1) >= position); } }
        }

        /// <summary>
        /// Yield this to wait until the <see cref="Tween"/> has started (meaning when it's first set in a playing state after any eventual delay)
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;
            /// <summary>
            /// Started means played once or moved past zero.
            /// </summary>
            public override bool keepWaiting { get { return t.active && !(t.playedOnce || t.position > 0); } }
        }
    }
}
