/// <summary>
/// Unity layer names as string constants; each must match a layer defined in the project to
/// resolve.
/// </summary>
public class LayerNames
{
	public const string Ground = "Ground";

	public const string Character = "Character";

	public const string Ragdoll = "Ragdoll";

	public const string Default = "Default";

	public const string PickupObjects = "PickupObjects";
}
