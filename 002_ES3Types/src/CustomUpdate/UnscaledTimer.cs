namespace CustomUpdate
{
    /// <summary>
    /// Is updated by CustomUpdate. You can start and pause/resume counting, and subscribe on OnComplete event.
    /// </summary>
    public class UnscaledTimer : TimerBase
    {
        public UnscaledTimer(float duration, System.Action onComplete) : base(duration, onComplete)
        {
        }

        /// <summary>
        /// Same lifecycle as Timer, but it registers in the manager's unscaled update list.
        /// </summary>
        public override void Start()
        {
            base.Start();
            CustomUpdater.Instance.RegisterUnscaled(this);
        }

        public override void Stop()
        {
            base.Stop();
            // Removal must target the unscaled list, where Start added it.
            CustomUpdater.Instance.UnregisterUnscaled(this);
        }
    }
}
