/*
 * Show data for the skin screen: the offered reward and a callback that runs after it closes.
 */
using System;

public class CommonProgressSkinScreenInfo : ScreenBaseShowInfo, IUiProgressSkinInfo
{
	public ISkinReward Reward { get; set; }
	public Action Callback;
}
