using Belnetor.ResourcesFramework;
using HypercasualKitVS.DefaultCoreVS;
using UnityEngine;
using Obi;

/// <summary>
/// Scene singleton that shows skins. These virtual hooks do nothing here and are meant to be
/// overridden.
/// </summary>
public class SkinsManager : SingletonMonoBehaviour<SkinsManager>
{
    #region Methods

    public override void Initialize()
    {
    }

    public virtual void SelectSkin(string type, SkinInfo info)
    {
    }

    public virtual void RefreshAll()
    {
    }

    public virtual void UnlockRandom(string type)
    {
    }

    #endregion
}
