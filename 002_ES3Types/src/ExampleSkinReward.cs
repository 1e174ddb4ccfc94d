/*
 * Skin reward asset for the "Example" skin type, tied to the ExampleSkinResourceHandler singleton.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RendererSkinReward_NAME", menuName = "RESOURCES_FRAMEWORK / DATABASE / COLLECTION", order = 1)]
public class ExampleSkinReward : SkinRewardSOBase<ExampleSkinResourceHandler, RendererSkinInfo>
{
	public override ExampleSkinResourceHandler Handler => ExampleSkinResourceHandler.Instance;

	public override string SkinType => "Example";
}
