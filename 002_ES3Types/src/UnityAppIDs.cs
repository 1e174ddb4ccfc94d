using UnityEngine;

/// <summary>
/// The game's store identifiers.
/// </summary>
public static class UnityAppIDs
{
    public static string GameAppLink
    {
        get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
    }
}
