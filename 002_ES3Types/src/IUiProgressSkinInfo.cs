/// <summary>
/// UI element bound to a skin reward that can be read and replaced.
/// </summary>
public interface IUiProgressSkinInfo
{
	ISkinReward Reward { get; set; }
}
