namespace Source
{
    /// <summary>
    /// What a screen is to ScreensManager; the blocker is marked apart from the other screens.
    /// </summary>
    public enum ScreenType
    {
        DEFAULT,
        UI_BLOCKER
    }
}
