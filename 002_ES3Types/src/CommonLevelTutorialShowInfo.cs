/// <summary>
/// Show info of a screen that hosts the level's tutorial hint: the level's TutorialType.
/// </summary>
public class CommonLevelTutorialShowInfo : ScreenBaseShowInfo
{
    public string TutorialType;
}
