using StansAssets.Foundation.Extensions;
using UnityEngine;

public class ShopGameStateEntity : GameStateEntity<ShopGameStateEntity>
{
	[SerializeField]
	private CharacterBase[] _characters;

	protected override void Show()
	{
		foreach (CharacterBase character in _characters)
		{
			character.ShowCharacter();
		}
		// Only the selected character gets a gun, and only if a character of that type exists.
		CharacterBase characterBase = CharacterBase.GetCharacterOfType(value.SelectedCharacter.characterType);
		if (characterBase != null)
		{
			characterBase.ShowGun(value.SelectedAnyWeaponSkin.BasicInfo, value.SelectedAnyWeaponSkin.weaponTypeInfo);
		}
	}

	protected override void Hide()
	{
		CharacterBase[] characters = _characters;
		foreach (CharacterBase characterBase in characters)
		{
			characterBase.HideCharacter();
			characterBase.HideGun();
		}
	}

	protected override void SwitchActivity(bool isActive, bool isInitialize = false)
	{
		MusicHelper.PlayMenuMusic();
		if (isActive)
		{
			iTweenEvent.GetEvent(base.gameObject, GetInAnimName).Play();
			// Subscribes on every activation and never unsubscribes, so repeated shows stack
			// handlers.
			ShopData.OnForceUpdateData += delegate
			{
				ShowCharacters();
			};
		}
	}
}
