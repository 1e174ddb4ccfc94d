/// <summary>
/// Concrete chest-room screen that adds nothing to ChestRoomScreenBase's behavior.
/// </summary>
public class ExampleChestRoomScreen : ChestRoomScreenBase
{
}
