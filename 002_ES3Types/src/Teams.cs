using UnityEngine;

/// <summary>
/// Which team fights which, and the physics layer named after each team.
/// </summary>
public static class Teams
{
    public static CharacterTeam GetEnemyTeam(CharacterTeam team)
    {
        switch (team)
        {
            case CharacterTeam.Player:
                return CharacterTeam.Enemy;
            case CharacterTeam.Enemy:
                return CharacterTeam.Player;
            default:
                return CharacterTeam.None;
        }
    }

    public static int ToLayer(this CharacterTeam team) => LayerMask.NameToLayer(team.ToString());
}
