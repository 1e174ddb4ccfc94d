/*
 * Checkpoint record of a character's team, alive state and target character.
 */
using DG.Tweening;
using UnityEngine;

public class CharacterCheckpointData : CheckpointData
{
	public CharacterTeam Team;
	public bool IsAlive;
	public CharacterBase TargetCharacter;
}
