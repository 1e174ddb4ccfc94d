/*
 * Creatable reward asset that pairs renderer skin info with the default skin handler instance and
 * skin type.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "UserData/Rewards/DefaultSkinReward")]
public class DefaultSkinReward : SkinRewardSOBase<DefaultSkinResourceHandler, RendererSkinInfo>
{
	public override DefaultSkinResourceHandler Handler => DefaultSkinResourceHandler.Instance;

	public override string SkinType => SkinTypes.Default;
}
