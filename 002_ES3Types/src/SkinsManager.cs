using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;
using Obi;

/// <summary>
/// Scene singleton that shows skins: the selected skin of each type is put on every character's
/// skin controllers. The hooks are virtual so a game can show them otherwise.
/// </summary>
public class SkinsManager : SingletonMonoBehaviour<SkinsManager>
{
    private readonly Dictionary<string, SkinInfo> _selectedSkins = new Dictionary<string, SkinInfo>();

    #region Methods

    public override void Initialize()
    {
    }

    public virtual void SelectSkin(string type, SkinInfo info)
    {
        _selectedSkins[type] = info;
        RefreshAll();
    }

    public virtual void RefreshAll()
    {
        foreach (var info in _selectedSkins.Values)
        {
            foreach (var controller in FindObjectsOfType<CharacterSkinController>())
                controller.SetSkin(info);
            foreach (var controller in FindObjectsOfType<CharacterObjectsSkinController>())
                controller.SetSkin(info);
        }
    }

    public virtual void UnlockRandom(string type)
    {
    }

    #endregion
}
