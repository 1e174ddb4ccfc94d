using System;
using System.Globalization;

namespace Marketing
{
    public abstract class ElementBase<T> : ElementBase
    {
        /// <summary>
        /// Readonly, so it can only be set during construction.
        /// </summary>
        private readonly Action<T> _applyCallback;

        protected ElementBase(string label, Action<T> applyCallback) : base(label)
        {
            _applyCallback = applyCallback;
        }

        protected override void OnValueApplied()
        {
            SendCallback(UiElementBase.Value);
        }

        /// <summary>
        /// The row's text is turned into T: enums by name, numbers in the invariant culture.
        /// </summary>
        private void SendCallback(string value)
        {
            var typed = typeof(T).IsEnum ? Enum.Parse(typeof(T), value) : Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            _applyCallback?.Invoke((T)typed);
        }
    }
}
