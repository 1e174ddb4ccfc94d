/// <summary>
/// Skins resource handler for default skins, using an empty prefix.
/// </summary>
public class DefaultSkinResourceHandler : SkinsResourcesHandler<DefaultSkinResourceHandler>
{
	protected override string Prefix => "";
}
