using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardScreenElement : MonoBehaviour
{
	[Header("Backgrounds")]
	[SerializeField]
	private Sprite receivedBackgroundSprite;

	[SerializeField]
	private Sprite currentReceiveBackgroundSprite;

	[SerializeField]
	private Sprite notReceivedBackgroundSprite;

	[Header("Texts")]
	[SerializeField]
	private Image backgroundImage;

	[SerializeField]
	private Image rewardImage;

	[SerializeField]
	private Text topText;

	[SerializeField]
	private Text bottomText;

	/// <summary>
	/// One reward cell; state selects the received, current or not-received background sprite.
	/// </summary>
	public void Initialize(DailyRewardInfoStruct rewardInfo, DailyRewardStates state)
	{
		backgroundImage.sprite = state == DailyRewardStates.Received ? receivedBackgroundSprite
			: state == DailyRewardStates.CurrentReceive ? currentReceiveBackgroundSprite : notReceivedBackgroundSprite;
		rewardImage.sprite = rewardInfo.reward.Sprite;
		topText.text = $"Day {rewardInfo.dayIndex + 1}";
		bottomText.text = rewardInfo.reward.Text;
	}
}
