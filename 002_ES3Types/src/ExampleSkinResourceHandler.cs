/// <summary>
/// Skins handler bound to itself as the type parameter; its Prefix currently returns null.
/// </summary>
public class ExampleSkinResourceHandler : SkinsResourcesHandler<ExampleSkinResourceHandler>
{
	protected override string Prefix => null;
}
