using TapticPlugin;

/// <summary>
/// Display names of the feedback kinds for the demo buttons.
/// </summary>
public static class FeedbackUtils
{
    public static string GetFeedbackName(ImpactFeedback feedback)
    {
        return feedback.ToString();
    }
}
