/// <summary>
/// Names of the weapons in WeaponSettings.
/// </summary>
public class WeaponsType
{
    public const string Punch = "Punch";
}
