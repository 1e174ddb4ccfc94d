using System;

namespace Marketing
{
    public abstract class ElementBase<T> : ElementBase
    {
        /// <summary>
        /// Readonly, so it can only be set during construction.
        /// </summary>
        private readonly Action<T> _applyCallback;

        protected override void OnValueApplied()
        {
        }

        private void SendCallback(string value)
        {
        }
    }
}
