using UnityEngine;

[CreateAssetMenu(menuName = "UserData/Rewards/DefaultSkinReward")]
public class DefaultSkinReward : SkinRewardSOBase<DefaultSkinResourceHandler, RendererSkinInfo>
{
	/// <summary>
	/// Returns no handler and an empty skin type.
	/// </summary>
	public override DefaultSkinResourceHandler Handler => null;

	public override string SkinType => "";
}
