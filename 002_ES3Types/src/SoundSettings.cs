/*
 * Settings asset of sound event names, reached as a singleton through its base, set in the
 * inspector and read through read-only properties; the Enum attribute ties each field to
 * SoundEvents.
 */
using StansAssets.Foundation.Patterns;
using UnityEngine;

[CreateAssetMenu(fileName = "New sound settings", menuName = "ScriptableObjects/Create sound settings asset", order = 0)]
public class SoundSettings : ScriptableSingleton<SoundSettings>
{
	/// <summary>
	/// Arrays hold several event names per action; choosing among them is left to callers.
	/// </summary>
	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string[] _pickUpCharacterSounds;

	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _playerPickUpWeaponSound;

	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string[] _attackSounds;

	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _reviveTimerChangeValueSound;

	/// <summary>
	/// Header only groups fields in the inspector; the building and transition names are read like
	/// the others.
	/// </summary>
	[Header("Building")]
	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _fillingSound;

	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _openedPinSound;

	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _openedLockSound;

	[Header("Transition")]
	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _showTransition;

	[SerializeField]
	[Enum(typeof(SoundEvents))]
	private string _hideTransition;

	public string[] PickUpCharacterSounds => _pickUpCharacterSounds;

	public string FillingSound => _fillingSound;

	public string OpenedPinSound => _openedPinSound;

	public string OpenedLockSound => _openedLockSound;

	public string PlayerPickUpWeaponSound => _playerPickUpWeaponSound;

	public string ShowTransition => _showTransition;

	public string HideTransition => _hideTransition;

	public string ReviveTimerChangeValueSound => _reviveTimerChangeValueSound;

	/// <summary>
	/// Returned arrays are the serialized arrays themselves, so callers editing them change the
	/// asset's data.
	/// </summary>
	public string[] AttackSounds => _attackSounds;
}
