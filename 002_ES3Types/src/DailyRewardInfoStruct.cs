using Belnetor.ResourcesFramework;

/// <summary>
/// Структура для удобной хранения информации о ежедневной награде
/// </summary>
public struct DailyRewardInfoStruct
{
    public RewardSO reward;

    public int dayIndex;

    public DailyRewardInfoStruct(RewardSO reward , int dayIndex)
    {
        this.reward = reward;
        this.dayIndex = dayIndex;
    }
}
