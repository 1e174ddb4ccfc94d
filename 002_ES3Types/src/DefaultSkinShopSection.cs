using System;

/// <summary>
/// The shop section of the default skins, with its subsection info.
/// </summary>
public class DefaultSkinShopSection : HorizontalShopSection<DefaultSkinResourceHandler, DefaultSkinShopSubsectionInfo, DefaultSkinShopButton, DefaultSkinReward, RendererSkinInfo>
{
}

[Serializable]
public class DefaultSkinShopSubsectionInfo : ShopSubsectionBaseInfo<DefaultSkinResourceHandler, DefaultSkinReward, RendererSkinInfo>
{
}
