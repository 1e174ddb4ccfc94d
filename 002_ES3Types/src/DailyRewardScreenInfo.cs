/// <summary>
/// Show data for the daily reward popup, carrying the row of rewards to display.
/// </summary>
public class DailyRewardScreenInfo : ScreenBaseShowInfo
{
	public DailyRewardsStack dailyRewardsStack;

	public DailyRewardScreenInfo()
	{
	}
}
