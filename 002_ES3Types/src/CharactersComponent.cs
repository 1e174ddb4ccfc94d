using System;
using System.Collections.Generic;

/// <summary>
/// The one registry of living characters: characters add themselves on Initialize, leave on Dispose,
/// and their deaths are raised here for whoever watches all characters.
/// </summary>
public static class CharactersComponent
{
    public static event Action<CharacterBase> OnCharacterKilled;

    public static List<CharacterBase> CharactersList { get; } = new List<CharacterBase>();

    public static void AddCharacter(CharacterBase character)
    {
        if (!CharactersList.Contains(character))
        {
            CharactersList.Add(character);
            character.OnCharacterKilled += CharacterOnCharacterKilled;
        }
    }

    public static void RemoveCharacter(CharacterBase character)
    {
        CharactersList.Remove(character);
        character.OnCharacterKilled -= CharacterOnCharacterKilled;
    }

    /// <summary>
    /// Characters of the player's team, optionally only the living ones and only those active in the
    /// scene.
    /// </summary>
    public static IEnumerable<CharacterBase> EnumerateCharacters(bool onlyAlive, bool onlyActive)
    {
        foreach (CharacterBase character in EnumerateTeams(CharacterTeam.Player, onlyAlive))
        {
            if (!onlyActive || character.gameObject.activeInHierarchy)
                yield return character;
        }
    }

    public static IEnumerable<CharacterBase> EnumerateTeams(CharacterTeam team, bool onlyAlive)
    {
        foreach (CharacterBase character in CharactersList.ToArray())
        {
            if (character != null && character.CharacterTeam == team && (!onlyAlive || character.IsAlive))
                yield return character;
        }
    }

    private static void CharacterOnCharacterKilled(CharacterBase character) =>
        OnCharacterKilled?.Invoke(character);
}
