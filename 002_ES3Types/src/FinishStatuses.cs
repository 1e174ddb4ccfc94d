/// <summary>
/// How a level ended, as the finish screens show it.
/// </summary>
public enum FinishStatuses
{
    Win,
    Lose
}
