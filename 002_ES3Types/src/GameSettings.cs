/*
 * Asset with two integer tuning values: currency earned per finished character and a win reward
 * multiplier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameSettings", menuName = "Create ScriptableObjects/GameSettings", order = 0)]
public class GameSettings : ScriptableObject
{
	public int MainCurrencyPerFinishedCharacter;

	public int WinRewardMultiplier;
}
