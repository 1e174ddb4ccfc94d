/// <summary>
/// Skins handler bound to itself as the type parameter; its Prefix keeps its saves apart.
/// </summary>
public class ExampleSkinResourceHandler : SkinsResourcesHandler<ExampleSkinResourceHandler>
{
	protected override string Prefix => "example_";
}
