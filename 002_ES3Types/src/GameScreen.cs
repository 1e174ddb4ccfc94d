/// <summary>
/// Empty game screen and its show data; the menu's Start sets IsFirstShow.
/// </summary>
public class GameScreeenShowInfo : CommonLevelTutorialShowInfo
{
    public bool IsFirstShow;
}

public class GameScreen : ScreenBase
{
}
