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
    /// Does nothing here, so the callback is never invoked.
    /// </summary>
    public override void TrySpend(Action<bool> callback)
    {
    }

    #endregion
}
