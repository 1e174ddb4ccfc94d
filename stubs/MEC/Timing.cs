// Stand-in for More Effective Coroutines (MEC): Timing runs IEnumerator<float> routines on the engine
// loop (EngineLoop.FrameHook, once a frame after Update). A routine takes its first step at once; a
// yielded value is the Time.time to go on at, so 0 (or any time already past) waits one frame.
// Routines can be killed by tag.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public readonly struct CoroutineHandle
    {
        internal readonly int Id;
        internal CoroutineHandle(int id) { Id = id; }
    }

    public static class Timing
    {
        private sealed class Routine
        {
            public int Id;
            public IEnumerator<float> Body;
            public string Tag;
            public float ResumeAt;
            public int SteppedFrame;
            public bool Done;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static int nextId;
        private static bool hooked;

        static Timing()
        {
            EngineLoop.ResetHook += () =>
            {
                routines.Clear();
                hooked = false;
            };
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag)
        {
            if (coroutine == null) throw new ArgumentNullException(nameof(coroutine));
            if (!hooked)
            {
                EngineLoop.FrameHook += (scaled, unscaled) => Tick();
                hooked = true;
            }
            var routine = new Routine { Id = ++nextId, Body = coroutine, Tag = tag };
            routines.Add(routine);
            Step(routine);
            return new CoroutineHandle(routine.Id);
        }

        public static int KillCoroutines(string tag)
        {
            int killed = 0;
            foreach (Routine r in routines.ToArray())
                if (!r.Done && r.Tag == tag)
                {
                    Finish(r);
                    r.Body.Dispose();
                    killed++;
                }
            return killed;
        }

        /// <summary>
        /// Every routine is stepped here, once a frame after Update. The real MEC also offers other
        /// segments, such as FixedUpdate and LateUpdate, chosen when a routine is started; this
        /// stub has none of them.
        /// </summary>
        private static void Tick()
        {
            foreach (Routine r in routines.ToArray())
                if (!r.Done && r.SteppedFrame < Time.frameCount && !(Time.time < r.ResumeAt)) Step(r);
        }

        private static void Step(Routine r)
        {
            r.SteppedFrame = Time.frameCount;
            bool moved;
            try
            {
                moved = r.Body.MoveNext();
            }
            catch (Exception e)
            {
                Finish(r);
                Debug.LogException(e);
                if (EngineLoop.ThrowExceptions) throw;
                return;
            }
            if (r.Done) return;
            if (!moved) Finish(r);
            else r.ResumeAt = r.Body.Current;
        }

        private static void Finish(Routine r)
        {
            r.Done = true;
            routines.Remove(r);
        }
    }
}
