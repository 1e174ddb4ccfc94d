using System;

public static class ActionExtensions
{
    /// <summary>
    /// Invokes the action unless it is null.
    /// </summary>
    public static void CheckAndRun<T>(this Action<T> action, T value)
    {
        if (action != null)
            action(value);
    }
}
