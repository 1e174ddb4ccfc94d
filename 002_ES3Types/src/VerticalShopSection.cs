/// <summary>
/// Adds no members to ShopSection and only makes the same generic section non-abstract.
/// </summary>
public class VerticalShopSection<U,T,SB,SR,SI> : ShopSection<U,T,SB,SR,SI> where U : SkinsResourcesHandler<U>, new() where T : ShopSubsectionBaseInfo<U,SR,SI> where SB : ShopButtonBase<U,SI> where SR : SkinRewardSOBase<U,SI> where SI : SkinInfo {
}
