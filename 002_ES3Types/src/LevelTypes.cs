/// <summary>
/// String keys for the three level kinds: default, bonus and boss.
/// </summary>
public class LevelTypes
{
	public const string Default = "Default";

	public const string Bonus = "Bonus";

	public const string Boss = "Boss";
}
