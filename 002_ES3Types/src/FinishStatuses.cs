/// <summary>
/// How a level ended, as the finish screens are chosen by it.
/// </summary>
public enum FinishStatuses
{
    Win,
    Lose
}
