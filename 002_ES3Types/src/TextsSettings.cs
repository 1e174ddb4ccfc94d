/*
 * An asset, created from the SO menu, that holds display strings for the player name, level, bonus
 * level, day, rewards and shop labels.
 */
using TMPro;
using UnityEngine;

[CreateAssetMenu(menuName = "SO/TextsSettings")]
public class TextsSettings : ScriptableObject {
	public string PlayerDefaultName;
	public string LevelFormat;
	public string BonusLevel;
	public string BonusLevelFormat;
	public string DayFormat;
	public string CurrencyReward;
	public string CurrencyAdditionalReward;
	/// <summary>
	/// The Header only groups the fields below it in the Inspector and does not change their data.
	/// </summary>
	[Header("Shop")]
	public string UnlockRandomFormat;
	public string GetMoneyForAd;
	public string ChestRoomInfo;
	public string Unlocked;
	public string Use;
	public string Used;
	public string Play;
}
