/// <summary>
/// The direction an input handler reports (IInputHandler.CurrentDirection).
/// </summary>
public struct DirectionInfo
{
}
