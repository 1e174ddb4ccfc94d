using System;

/// <summary>
/// What the shop has selected, read from the skin store and the weapon settings, not copied: the
/// character is the one wearing the used default skin, and the gun is the first weapon the settings
/// offer (the game sells no guns). OnForceUpdateData tells the shop's views that it changed.
/// </summary>
public class ShopData
{
    public static event Action OnForceUpdateData;

    public CharacterData SelectedCharacter => new CharacterData { characterType = DefaultSkinResourceHandler.Instance.UsedSkin };

    public WeaponData SelectedAnyWeaponSkin
    {
        get
        {
            string weaponType = WeaponSettings.AvailableWeaponsNames()[0];
            return new WeaponData { BasicInfo = WeaponSettings.Instance.GetWeaponInfo(weaponType), weaponTypeInfo = weaponType };
        }
    }

    public static void ForceUpdateData() => OnForceUpdateData?.Invoke();

    /// <summary>
    /// characterType is the id of the default skin the character wears.
    /// </summary>
    public class CharacterData
    {
        public string characterType;
    }

    /// <summary>
    /// weaponTypeInfo is the weapon's WeaponsType name.
    /// </summary>
    public class WeaponData
    {
        public WeaponInfo BasicInfo;
        public string weaponTypeInfo;
    }
}
