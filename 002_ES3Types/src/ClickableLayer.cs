/// <summary>
/// Names of the layers whose game buttons can be pressed.
/// </summary>
public static class ClickableLayer
{
}
