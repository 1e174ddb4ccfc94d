/// <summary>
/// How the screen swapped for another one hides; ScreensManager passes it with the new screen.
/// </summary>
public class CommonUniversalScreenHideInfo : ScreenBaseHideInfo
{
    public CommonUniversalScreenHideType AnimationType;
}

public enum CommonUniversalScreenHideType
{
    DEFAULT
}
