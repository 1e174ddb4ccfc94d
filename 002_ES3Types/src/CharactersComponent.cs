using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The one registry of living characters: characters add themselves on Initialize, leave on Dispose,
/// and their deaths and finishes are raised here for whoever watches all characters.
/// </summary>
public static class CharactersComponent
{
    public static event Action<CharacterBase> OnCharacterKilled;
    public static event Action<CharacterBase> OnCharacterFinished;

    public static List<CharacterBase> CharactersList { get; } = new List<CharacterBase>();

    /// <summary>
    /// Characters recruited into the player's team, the front (first recruited) first.
    /// </summary>
    public static List<CharacterBase> RecruitableCharacters { get; } = new List<CharacterBase>();

    public static void Recruit(CharacterBase character)
    {
        // Only characters of no team join; the player's and the enemy's keep theirs.
        if (character.CharacterTeam != CharacterTeam.None || RecruitableCharacters.Contains(character))
            return;
        RecruitableCharacters.Add(character);
        character.CharacterTeam = CharacterTeam.Player;
    }

    /// <summary>
    /// The front recruit goes back to its start team, unless it is the character that except belongs to.
    /// </summary>
    public static void RemoveFrontCharacterExcept(Component except)
    {
        CharacterBase kept = except.GetComponentInParent<CharacterBase>();
        CharacterBase front = RecruitableCharacters.FirstOrDefault(x => x != kept);
        if (front == null)
            return;
        RecruitableCharacters.Remove(front);
        front.CharacterTeam = front.StartCharacterTeam;
    }

    /// <summary>
    /// A player or hostage still waiting to be spawned, so the level is not out of characters yet.
    /// </summary>
    public static CharacterBase PlayerPrefab { get; set; }

    public static CharacterBase HostagePrefab { get; set; }

    public static void AddCharacter(CharacterBase character)
    {
        if (!CharactersList.Contains(character))
        {
            CharactersList.Add(character);
            character.OnCharacterKilled += CharacterOnCharacterKilled;
            character.OnCharacterFinished += CharacterOnCharacterFinished;
        }
    }

    public static void RemoveCharacter(CharacterBase character)
    {
        CharactersList.Remove(character);
        character.OnCharacterKilled -= CharacterOnCharacterKilled;
        character.OnCharacterFinished -= CharacterOnCharacterFinished;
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

    private static void CharacterOnCharacterFinished(CharacterBase character) =>
        OnCharacterFinished?.Invoke(character);
}
