using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide signals that routines can wait for.
/// </summary>
public static class Events
{
    /// <summary>
    /// Sent when a character that swayed out of its crowd has come back into it.
    /// </summary>
    public static class MoveBackToCrowdEvent
    {
        public static event Action OnEvent;

        public static void Send()
        {
            OnEvent?.Invoke();
        }

        /// <summary>
        /// MEC routine that ends on the next Send.
        /// </summary>
        public static IEnumerator<float> WaitForEvent()
        {
            bool isSent = false;
            Action handler = () => isSent = true;
            OnEvent += handler;
            try
            {
                while (!isSent)
                    yield return 0f;
            }
            finally
            {
                OnEvent -= handler;
            }
        }
    }
}
