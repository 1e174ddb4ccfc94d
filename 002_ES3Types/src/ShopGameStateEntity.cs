using MonetizationFramework.SoundManager;
using StansAssets.Foundation.Extensions;
using UnityEngine;

public class ShopGameStateEntity : GameStateEntity<ShopGameStateEntity>
{
	private const string MenuMusic = "Music";

	private static AudioSourceUnit _menuMusic;

	[SerializeField]
	private CharacterBase[] _characters;

	protected override void Show()
	{
		foreach (CharacterBase character in _characters)
		{
			character.ShowCharacter();
			character.HideGun();
		}
		// Only the selected character gets a gun, and only if a character of that type exists.
		CharacterBase characterBase = CharacterBase.GetCharacterOfType(shopData.SelectedCharacter.characterType, _characters);
		if (characterBase != null)
		{
			characterBase.ShowGun(shopData.SelectedAnyWeaponSkin.BasicInfo, shopData.SelectedAnyWeaponSkin.weaponTypeInfo);
		}
	}

	protected override void Hide()
	{
		foreach (CharacterBase characterBase in _characters)
		{
			characterBase.HideCharacter();
			characterBase.HideGun();
		}
	}

	protected override void SwitchActivity(bool isActive, bool isInitialize = false)
	{
		// The menu music goes on unless it is already playing; playing it again would add a second track.
		if (_menuMusic == null || !_menuMusic.IsPlaying || _menuMusic.Name != MenuMusic)
			_menuMusic = SoundManager.Instance.PlayMainAudio(MenuMusic);
		// Removed first, so the shop's data change refreshes the display once, and only while active.
		ShopData.OnForceUpdateData -= Show;
		if (isActive)
		{
			iTweenEvent.GetEvent(base.gameObject, GetInAnimName).Play();
			ShopData.OnForceUpdateData += Show;
		}
	}
}
