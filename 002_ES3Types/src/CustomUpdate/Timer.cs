namespace CustomUpdate
{
    /// <summary>
    /// Is updated by Unity Method Update.
    /// </summary>
    public class Timer : TimerBase
    {
        public override void Start()
        {
            base.Start();
            // Registered with the scaled update list after the counters are reset.
            CustomUpdater.Instance.Register(this);
        }

        public override void Stop()
        {
            base.Stop();
            // Unregistering stops further CustomUpdate calls.
            CustomUpdater.Instance.Unregister(this);
        }
    }
}
