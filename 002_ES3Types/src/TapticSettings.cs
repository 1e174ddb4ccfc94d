/*
 * A ScriptableObject asset that holds one ImpactFeedback value per game event, such as currency
 * pickups, result-screen buttons, adding or killing characters and lock progress. Each value sits
 * in a private serialized field edited in the Inspector and saved with the asset, and is read
 * through a matching get-only property. Shared access goes through the ScriptableSingleton base.
 */
using UnityEngine;
using TapticPlugin;

/// <summary>
/// With no arguments, the Create menu entry and the default asset name come from the class name.
/// </summary>
[CreateAssetMenu]
public class TapticSettings : ScriptableSingleton<TapticSettings>
{
	[SerializeField] private ImpactFeedback _mainCurrencyFeedBack;
	[SerializeField] private ImpactFeedback _weaponFeedBack;
	[SerializeField] private ImpactFeedback _keyCardFeedBack;
	[SerializeField] private ImpactFeedback _x5ButtonFeedBack;
	[SerializeField] private ImpactFeedback _noThanksButtonFeedBack;
	[SerializeField] private ImpactFeedback _reviveButtonFeedBack;
	[SerializeField] private ImpactFeedback _restartButtonFeedBack;
	[SerializeField] private ImpactFeedback _killCharacter;
	[SerializeField] private ImpactFeedback _addCharacter;
	/// <summary>
	/// The simple-lock and fingerprint-lock entries give separate feedback for progress steps
	/// versus completion, and for number entry versus scanning.
	/// </summary>
	[SerializeField] private ImpactFeedback _simpleLockProgress;
	[SerializeField] private ImpactFeedback _simpleLockProgressComplete;
	[SerializeField] private ImpactFeedback _fingerprintLockOpenNumber;
	[SerializeField] private ImpactFeedback _fingerprintLockScan;
	[SerializeField] private ImpactFeedback _finishCharacter;
	
	/// <summary>
	/// Expression-bodied getters hand out the serialized values as they are, so callers can read
	/// the settings but cannot reassign them.
	/// </summary>
	public ImpactFeedback MainCurrencyFeedBack => _mainCurrencyFeedBack;
	public ImpactFeedback WeaponFeedBack => _weaponFeedBack;
	public ImpactFeedback KeyCardFeedBack => _keyCardFeedBack;
	public ImpactFeedback X5ButtonFeedBack => _x5ButtonFeedBack;
	public ImpactFeedback NoThanksButtonFeedBack => _noThanksButtonFeedBack;
	public ImpactFeedback ReviveButtonFeedBack => _reviveButtonFeedBack;
	public ImpactFeedback RestartButtonFeedBack => _restartButtonFeedBack;
	public ImpactFeedback KillCharacter => _killCharacter;
	public ImpactFeedback AddCharacter => _addCharacter;
	public ImpactFeedback SimpleLockProgress => _simpleLockProgress;
	public ImpactFeedback SimpleLockProgressComplete => _simpleLockProgressComplete;
	public ImpactFeedback FingerprintLockOpenNumber => _fingerprintLockOpenNumber;
	public ImpactFeedback FingerprintLockScan => _fingerprintLockScan;
	public ImpactFeedback FinishCharacter => _finishCharacter;
}
