using System.Collections.Generic;

namespace CustomUpdate
{
    /// <summary>
    /// Reuses released timers; Take gives a free one or makes a new one.
    /// </summary>
    public class TimerPool
    {
        private readonly Stack<Timer> freeTimers = new Stack<Timer>();

        public Timer Take()
        {
            Timer timer = freeTimers.Count > 0 ? freeTimers.Pop() : new Timer();
            timer.TakenFrom(this);
            return timer;
        }

        internal void Return(TimerBase timer)
        {
            if (timer is Timer scaledTimer && !freeTimers.Contains(scaledTimer))
                freeTimers.Push(scaledTimer);
        }
    }
}
