/// <summary>
/// String keys naming tutorial kinds, None and Default among them.
/// </summary>
public class LevelTutorialTypes
{
	public const string None = "None";

	public const string Default = "Default";

	public const string EightInput = "EightInput";

	public const string TapInput = "TapInput";
}
