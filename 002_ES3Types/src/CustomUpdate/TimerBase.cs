using System;
using UnityEngine;

namespace CustomUpdate
{
    /// <summary>
    /// Is updated by CustomUpdate. You can start and pause/resume counting, and subscribe on OnComplete event.
    /// </summary>
    public abstract class TimerBase : ITimer, ICustomUpdate
    {
        public event Action OnComplete;
        public event Action<float> OnTick;

        private bool isRunning;
        private bool isPaused;
        private bool isEnded;

        public bool IsRunning { get { return isRunning; } }

        public bool IsEnded { get { return isEnded; } }

        private float endValue;
        private float currentValue;
        private Action runOnComplete;
        private TimerPool pool;

        protected TimerBase()
        {
        }

        protected TimerBase(float duration, Action onComplete)
        {
            endValue = duration;
            OnComplete += onComplete;
        }

        /// <summary>
        /// Starts counting to the given duration; both callbacks run once when it completes.
        /// </summary>
        public void Start(float duration, Action onComplete, Action onEnded = null)
        {
            endValue = duration;
            runOnComplete = onComplete + onEnded;
            Start();
        }

        /// <summary>
        /// Stops the timer and gives it back to the pool it was taken from.
        /// </summary>
        public void Release()
        {
            Stop();
            runOnComplete = null;
            pool?.Return(this);
            pool = null;
        }

        internal void TakenFrom(TimerPool timerPool)
        {
            pool = timerPool;
        }

        /// <summary>
        /// Timer Count will be started.
        /// </summary>
        public virtual void Start()
        {
            // Always restarts from zero, even if the timer is already running.
            Reset(true);
        }

        /// <summary>
        /// Temporary stop timer counting (OnComplete and OnTick will not be raised)
        /// </summary>
        public void Pause()
        {
            SwitchRunningState(false);
        }

        /// <summary>
        /// Resume timer counting.
        /// Be sure to Start it.
        /// </summary>
        public void Resume()
        {
            SwitchRunningState(true);
        }

        /// <summary>
        /// Timer counting will be finished
        /// </summary>
        public virtual void Stop()
        {
            Reset(false);
        }

        /// <summary>
        /// Timer counting will be finished and OnComplete event will be raised.
        /// </summary>
        public void Complete()
        {
            // Stop runs before OnComplete, so a handler that calls Start again registers the timer
            // anew, and that registration is not undone.
            if (IsRunning == true)
            {
                Stop();
                isEnded = true;
                Action callbacks = runOnComplete;
                runOnComplete = null;
                OnComplete?.Invoke();
                callbacks?.Invoke();
            }
            else
            {
                Debug.LogWarning($"Check your code. Timer isn't started");
            }
        }

        /// <summary>
        /// Counts timer. Updated by CustomUpdate.
        /// </summary>
        public void CustomUpdate(float deltaTime)
        {
            if (!isRunning || isPaused)
                return;
            currentValue += deltaTime;
            Tick(deltaTime);
        }

        private void Tick(float delta)
        {
            OnTick?.Invoke(delta);
            // OnTick fires before this check, so the final tick is still reported. Overshoot is
            // not carried over: with endValue 1 and ticks of 0.6, completion happens at 1.2.
            if (currentValue >= endValue)
                Complete();
        }

        private void Reset(bool shouldRun)
        {
            // Progress is cleared on both start and stop.
            currentValue = 0;
            isRunning = shouldRun;
            isPaused = false;
            if (shouldRun)
                isEnded = false;
        }

        private void SwitchRunningState(bool isActive)
        {
            // Resuming a timer that is not running only logs a warning.
            if (isActive && IsRunning == false)
            {
                Debug.LogWarning($"Check your code. Timer isn't started, Please, start it before resuming");
                return;
            }
            isPaused = !isActive;
        }
    }
}
