/*
 * Keeps, for one skin type, the purchased skin ids, the used skin id, each skin's progress per get
 * type and the last offered progress skin, and stores them all in one save file under keys
 * carrying the subclass prefix. Initialize hooks the main connector's reset and then loads, and
 * every load grants all default skins. Skin rewards call SetProgress, AddResource and Use against
 * it. Use switches the used skin, notifies listeners and toggles connector objects off and on.
 * Progress lookups prefer saved progress and fall back to the rewards' configured entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// U is the concrete subclass; skin rewards reach this handler through
/// SkinsResourcesHandler&lt;U&gt;.Instance.
/// </summary>
public abstract class SkinsResourcesHandler<U> : ResourceHandler<U, SkinValue> where U : SkinsResourcesHandler<U>, new()
{
	#region Variables

    /// <summary>
    /// Each key is prefixed with Prefix, so handlers of different skin types keep separate entries
    /// in the same save file.
    /// </summary>
    private const string ProgressSkinsKey = "skins_progress_key";
    private const string PurchasedSkinsKey = "purchased_skins_key";
    private const string UsedSkinKey = "used_skins_key";
    private const string LastProgressSkinKey = "last_progress_skin_key";
    private const string SaveFilePath = "SkinsData.es3";

    /// <summary>
    /// Granted on every load; the first entry is the fallback skin used by AddResource and
    /// ResetToDefault.
    /// </summary>
    [SerializeField] private List<RewardSO> _defaultSkins;

    [SerializeField] private List<RewardSO> _availableSkins;
    [SerializeField] private List<RewardSO> _availableProgressSkins;

    [SerializeField] private SkinsResourcesHandlerConnector _mainConnector;
    /// <summary>
    /// Toggled only when a skin change asks to reset incompatible skins.
    /// </summary>
    [SerializeField] private List<SkinsResourcesHandlerConnector> _incompatibleConnectors;

    /// <summary>
    /// Skin id to its progress entries; SetProgress keeps at most one entry per get type for an id.
    /// </summary>
    private Dictionary<string, List<SkinProgressInfo>> _progressSkins = new Dictionary<string, List<SkinProgressInfo>>();
    
    private List<string> _purchasedSkins = new List<string>();
    /// <summary>
    /// Null until CheckDefaultPurchased fills it with the first default skin's id.
    /// </summary>
    private string _usedSkin;

    #endregion


    #region Events

    public event Action<ISkinReward> OnChangeUsedSkin;

	#endregion


	#region Properties

    public string UsedSkin => _usedSkin;
    /// <summary>
    /// Falls back to comparing with "Default" when the first default skin is not a
    /// SkinRewardSO&lt;U&gt;.
    /// </summary>
    public bool IsUseDefaultSkin => _usedSkin == (DefaultSkin?.Id ?? "Default");
    public ISkinReward UsedSkinReward => _availableSkins.Find(x => x.Id == UsedSkin) as ISkinReward;
    public List<RewardSO> AvailableSkins => _availableSkins;
    public List<RewardSO> NotPurchasedSkins
    {
        get
        {
            // Offers unpurchased skins, but not a skin of this handler's type whose Advert
            // progress is complete.
            return _availableSkins.FindAll(x => !_purchasedSkins.Contains(x.Id)).Where(x => !(x is SkinRewardSO<U> skinReward) || !skinReward.IsProgressCompleted(SkinGetType.Ads)).ToList();
        }
    }
    protected abstract string Prefix { get; }
    /// <summary>
    /// First throws on an empty list; the cast yields null when the first entry is another reward
    /// type.
    /// </summary>
    private SkinRewardSO<U> DefaultSkin => _defaultSkins.First() as SkinRewardSO<U>;
    private string ProgressKey => Prefix + ProgressSkinsKey;
    private string PurchasedKey => Prefix + PurchasedSkinsKey;
    private string UsedKey => Prefix + UsedSkinKey;
    private string LastProgressRewardKey => Prefix + LastProgressSkinKey;
    /// <summary>
    /// Written by GetProgressSkin and kept across sessions only through SaveData and LoadData.
    /// </summary>
    private string LastProgressRewardId { get; set; }

	#endregion


	#region Methods

    public override void SaveData()
    {
        SaveSystem.SaveDataValue(SaveFilePath, PurchasedKey, _purchasedSkins, SaveEncryption);
        SaveSystem.SaveDataValue(SaveFilePath, UsedKey, _usedSkin, SaveEncryption);
        SaveSystem.SaveDataValue(SaveFilePath, LastProgressRewardKey, LastProgressRewardId, SaveEncryption);
        // The dictionary is flattened into one SkinValue per progress entry, repeating the id:
        // {"a": [Ads 2, Free 1]} becomes [("a", Ads 2), ("a", Free 1)].
        SaveSystem.SaveDataValue(SaveFilePath, ProgressKey, _progressSkins.SelectMany(x => x.Value.Select(progress => new SkinValue(x.Key) { Progress = progress })).ToList(), SaveEncryption);
    }

    public override void LoadData()
    {
        _purchasedSkins = SaveSystem.LoadDataValue(SaveFilePath, PurchasedKey, new List<string>(), SaveEncryption);
        _usedSkin = SaveSystem.LoadDataValue<string>(SaveFilePath, UsedKey, null, SaveEncryption);
        LastProgressRewardId = SaveSystem.LoadDataValue<string>(SaveFilePath, LastProgressRewardKey, null, SaveEncryption);
        // Regroups the flat list by skin id, rebuilding the dictionary that SaveData flattened.
        _progressSkins = SaveSystem.LoadDataValue(SaveFilePath, ProgressKey, new List<SkinValue>(), SaveEncryption).GroupBy(x => x.SkinId).ToDictionary(x => x.Key, x => x.Select(skin => skin.Progress).ToList());
        // Runs after loading so a fresh save still owns the default skins and has a used skin.
        CheckDefaultPurchased();
    }

    public override void Initialize()
    {
        // Subscribes before loading, so a connector reset can always reach ResetToDefault.
        _mainConnector.OnReset += MainConnectorOnReset;
        LoadData();
    }

    public override void DummyCall()
    {
    }

    public override void AddResource(SkinValue addData)
    {
        // A null id grants the default skin instead.
        if(addData.SkinId == default)
            AddSkin(new SkinValue(DefaultSkin.Id));
        else
        {
            var availableSkin = _availableSkins.Find(x => x.Id == addData.SkinId);
            
            // Only the id is stored; any progress in addData is ignored here.
            if(availableSkin is SkinRewardSO<U>)
                AddSkin(addData);
            else
                AddSkin(new SkinValue(DefaultSkin.Id));
        }
    }

    public override void RemoveResource(SkinValue removeData)
    {
    }

    public void CheckDefaultPurchased()
    {
        // AddSkin saves once per default skin.
        _defaultSkins.ForEach(x => AddSkin(new SkinValue(x.Id)));

        if (_usedSkin == null && _defaultSkins.Count > 0)
            _usedSkin = DefaultSkin.Id;
    }

    public bool HasResource(SkinValue data)
    {
        return _purchasedSkins.Contains(data.SkinId);
    }

    public void Use(string skinId, bool shouldResetIncompatible = true)
    {
        // Does nothing, and saves nothing, when the id is not a SkinRewardSO<U> of this handler or
        // is already in use.
        if (_availableSkins.Find(x => x.Id == skinId) is SkinRewardSO<U> rewardSO && _usedSkin != skinId)
        {
            _usedSkin = skinId;
            OnChangeUsedSkin?.Invoke(rewardSO);
            ShopData.ForceUpdateData();

            // Turning the object off and on runs the OnDisable and OnEnable callbacks of its
            // components, so they pick up the new skin.
            _mainConnector.gameObject.SetActive(false);
            _mainConnector.gameObject.SetActive(true);

            if (shouldResetIncompatible)
            {
                _incompatibleConnectors.ForEach(x =>
                {
                    x.gameObject.SetActive(false);
                    x.gameObject.SetActive(true);
                });
            }
            
            SaveData();
        }
    }

    public SkinProgressInfo GetSkinProgressInfo(SkinValue skin)
    {
        // Throws when Progress is null. Default, Free and MainCurrency progress is returned as
        // saved, or as held when none is saved.
        switch (skin.Progress.SkinGetType)
        {
            case SkinGetType.Default:
            case SkinGetType.Free:
            case SkinGetType.MainCurrency:
                return GetSavedProgress(skin.SkinId, skin.Progress.SkinGetType) ?? skin.Progress;
        }

        // For other types such as Ads, saved entries win; the result is null when the id has
        // entries but none of this type, with no fall-through.
        if (_progressSkins.ContainsKey(skin.SkinId))
        {
            var skinsWithCurrentId = _progressSkins[skin.SkinId];
            return skinsWithCurrentId.Find(x => x.SkinGetType == skin.Progress.SkinGetType);
        }

        // With nothing saved, the reward's configured Ads entry is used, whatever type was asked
        // for.
        var availableSkin = _availableSkins.Find(x => x.Id == skin.SkinId);

        if (availableSkin is SkinRewardSO<U> skinReward)
            return skinReward.GetSkinInfo(SkinGetType.Ads);

        var defaultSkin = DefaultSkin;

        if (defaultSkin != null)
            return defaultSkin.GetSkinInfo(SkinGetType.Default);

        // Last resort: progress 1 of type Free.
        return new SkinProgressInfo(1, SkinGetType.Free);
    }

    /// <summary>
    /// The saved progress of that type for the skin id, or null when none is saved.
    /// </summary>
    public SkinProgressInfo GetSavedProgress(string skinId, SkinGetType type) => _progressSkins.TryGetValue(skinId, out var saved) ? saved.Find(x => x.SkinGetType == type) : null;

    public void UnlockRandom()
    {
        var notPurchasedSkins = NotPurchasedSkins;

        if (notPurchasedSkins.Count == 0)
            return;

        // Integer Range excludes its upper bound, so any index from 0 to Count - 1 can be picked.
        var rewardSO = notPurchasedSkins[UnityEngine.Random.Range(0, notPurchasedSkins.Count)];

        // Adds 1 or 2 MainCurrency progress; Collect grants the skin only if that completes it.
        if (rewardSO is SkinRewardSO<U> skin)
            skin.Collect(new SkinValue(UnityEngine.Random.Range(1, 3), SkinGetType.MainCurrency));
    }

    public void ResetToDefault(bool shouldResetIncompatible = true)
    {
        // No change when the default skin is already the used one.
        Use(DefaultSkin.Id, shouldResetIncompatible);
    }

    public RewardSO GetProgressSkin()
    {
        // The first progress skin not yet collected; the cast fails with an exception for entries
        // of another type.
        var progressSkin = _availableProgressSkins.Find(x =>
        {
            return !(x as SkinRewardSO<U>).IsCollected;
        });
            
        // The same skin is not offered twice in a row: after A is returned, further calls give
        // null while A stays uncollected, and the next skin comes once A is collected.
        if(progressSkin == null || LastProgressRewardId == progressSkin.Id)
            return null;
            
        LastProgressRewardId = progressSkin.Id;

        return progressSkin;
    }
    
    public RewardSO RefreshProgressSkin()
    {
        // Before any offer, falls back to the first progress skin, or null if the list is empty. A
        // skin already collected is not offered again.
        var progressSkin = LastProgressRewardId != null ? _availableProgressSkins.Find(x => x.Id == LastProgressRewardId) : _availableProgressSkins.FirstOrDefault();
        // An id that is no longer in the list makes Find return null, which is returned as is.
        return progressSkin is SkinRewardSO<U> skin && skin.IsCollected ? null : progressSkin;
    }

    private void AddSkin(SkinValue skin)
    {
        // Ids stay unique; the list is saved even when the id was already present.
        if (!_purchasedSkins.Contains(skin.SkinId))
            _purchasedSkins.Add(skin.SkinId);

        SaveData();
    }

    /// <summary>
    /// Stores the skin's progress of its type without granting the skin.
    /// </summary>
    public void SetProgress(SkinValue skin)
    {
        if (!_progressSkins.ContainsKey(skin.SkinId))
            _progressSkins[skin.SkinId] = new List<SkinProgressInfo>();

        // Replaces the entry of the same get type, so repeated calls overwrite rather than append.
        _progressSkins[skin.SkinId].RemoveAll(x => x.SkinGetType == skin.Progress.SkinGetType);
        _progressSkins[skin.SkinId].Add(skin.Progress);
        SaveData();
    }

    private void MainConnectorOnReset(bool shouldResetIncompatible)
    {
        ResetToDefault(shouldResetIncompatible);
    }

    #endregion
}
