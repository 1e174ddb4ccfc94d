using System;
using UnityEngine;

/// <summary>
/// Ad-based spend option: CanSpend is always true, because availability does not depend on a
/// balance.
/// </summary>
[CreateAssetMenu(menuName = "Spends/AdvertSpend", fileName = "SpendForAdSettings")]
public class SpendForAdSettings : SpendSettingsBase
{
    #region Fields

    [SerializeField] private string _placement;
    [SerializeField] private string _text;

    #endregion

    #region Properties

    public override string Text => _text;

    public override bool CanSpend => true;

    #endregion

    #region Methods

    /// <summary>
    /// Pays with a rewarded video: the callback gets true when it was watched to the end.
    /// </summary>
    public override void TrySpend(Action<bool> callback)
    {
        AdvertisementManager.Instance.ShowVideo(callback, _placement);
    }

    #endregion
}
