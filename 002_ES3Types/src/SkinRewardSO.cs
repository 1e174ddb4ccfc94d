using System;
using System.Collections.Generic;
using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Skin reward asset: holds the skin's per-unlock-type targets and routes collection, progress and
/// selection through the handler U.
/// </summary>
[Serializable] public class SkinRewardSO<U> : CustomizableRewardSO<U, SkinValue>, ISkinReward where U : SkinsResourcesHandler<U>, new()
{
	#region Variables

    [SerializeField] private SkinValue _skin;
    [SerializeField] private string _skinName;
    [SerializeField] private float _weight;
    [SerializeField] private Sprite _sprite;
    [SerializeField] private Sprite _inactiveSprite;
    [SerializeField] private List<SkinProgressInfo> _skinGetInfos;

    #endregion


	#region Properties

    public bool IsUsed => Handler.UsedSkin == Id;
    public bool IsDefault { get; set; }
    public bool IsCollected => Handler.HasResource(_skin);
    /// <summary>
    /// Reports progress for the currently used skin, not for this asset's own skin.
    /// </summary>
    public SkinProgressInfo GetInfo => Handler.GetSkinProgressInfo(new SkinValue(Handler.UsedSkin));
    /// <summary>
    /// The saved progress of the skin's first unlock type, else that of the type last collected.
    /// </summary>
    public SkinProgressInfo Progress => Handler.GetSavedProgress(Id, _skinGetInfos[0].SkinGetType) ?? Handler.GetSkinProgressInfo(_skin) ?? _skin.Progress;
    /// <summary>
    /// Collectable only once the handler's progress for this skin's own value reports completion.
    /// </summary>
    public override bool CanCollect => !IsCollected && IsProgressCompleted(Handler.GetSkinProgressInfo(_skin).SkinGetType);
    public override float RewardWeight => _weight;
    public override string RewardType => string.Empty;
    public override Sprite Sprite => _sprite;
    public Sprite InactiveSprite => _inactiveSprite;
    public override string Text => string.Empty;
    public List<SkinProgressInfo> SkinGetInfos => _skinGetInfos;
    public override U Handler => SkinsResourcesHandler<U>.Instance;
    public virtual SkinInfo SkinInfo { get; }
    public override string Id => _skin.SkinId;
    protected override SkinValue DataForAdd => _skin;

    /// <summary>
    /// A used skin counts as Used even before the collected check; collected-but-unused is
    /// Unlocked.
    /// </summary>
    public SkinState CurrentSkinState => IsUsed ? SkinState.Used : IsCollected ? SkinState.Unlocked : SkinState.Locked;

	#endregion


	#region Methods

    /// <summary>
    /// Returns null when no entry of that type exists; callers that read Value then throw.
    /// </summary>
    public SkinProgressInfo GetSkinProgressInfo(SkinGetType type) => _skinGetInfos.Find(x => x.SkinGetType.Equals(type));

    public SkinProgressInfo GetSkinInfo(SkinGetType type) => _skinGetInfos.Find(x => x.SkinGetType == type);

    /// <summary>
    /// Compares stored progress against the target configured for the requested type. When the
    /// stored type differs, Free, MainCurrency and Default never complete, because no int exceeds
    /// int.MaxValue. A type with no configured entry never completes.
    /// </summary>
    public bool IsProgressCompleted(SkinGetType type)
    {
        var progress = Handler.GetSkinProgressInfo(_skin);

        if (!progress.SkinGetType.Equals(type))
        {
            switch (progress.SkinGetType)
            {
                case SkinGetType.Free:
                case SkinGetType.MainCurrency:
                case SkinGetType.Default:
                    return int.MaxValue < _skinGetInfos.Find(x => x.SkinGetType == type)?.Value;
                default:
                    if (_skinGetInfos.Find(x => x.SkinGetType == type)?.SkinGetType == SkinGetType.Default)
                    {
                        if (SkinGetType.Ads == progress.SkinGetType)
                            return progress.Value < _skinGetInfos.Find(x => x.SkinGetType == type)?.Value;
                        return true;
                    }
                    if (type == SkinGetType.Ads)
                        return progress.Value < _skinGetInfos.Find(x => x.SkinGetType == type)?.Value;

                    return progress.Value < _skinGetInfos.Find(x => x.SkinGetType == type)?.Value;
            }
        }
        // Same type: complete once progress reaches the target, e.g. 3 of 3 adverts.
        return progress.Value >= _skinGetInfos.Find(x => x.SkinGetType == type)?.Value;
    }

    /// <summary>
    /// Adds the incoming progress to the saved progress of its type, saves it through the handler,
    /// then checks completion for the incoming type.
    /// </summary>
    public void Collect(SkinValue info, bool shouldCollectAfterComplete = true)
    {
        _skin.Progress = Handler.GetSavedProgress(Id, info.Progress.SkinGetType) + info.Progress;

        Handler.SetProgress(_skin);

        if (shouldCollectAfterComplete)
            TryCollect(info.Progress.SkinGetType);
    }

    public void ResetProgressSkin()
    {
        _skin.Progress.Value = 0f;
        _skin.SkinId = Id;

        Handler.SetProgress(_skin);
    }

    public override void Use()
    {
        if (!IsCollected)
            return;

        Use(true);
    }

    /// <summary>
    /// Both overloads do nothing until the skin is collected.
    /// </summary>
    public void Use(bool shouldResetIncompatible)
    {
        if (!IsCollected)
            return;

        Handler.Use(Id, shouldResetIncompatible);
        // The concrete class name is passed as the skin type key.
        SkinsManager.Instance.SelectSkin(this.GetType().Name, SkinInfo);
    }

    private void TryCollect(SkinGetType type)
    {
        if(IsProgressCompleted(type))
            base.Collect();
    }

	#endregion
}
