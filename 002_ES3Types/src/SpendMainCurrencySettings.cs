using System;
using Belnetor.ResourcesFramework;
using UnityEngine;

/// <summary>
/// Spend option priced in main currency; the price rises by the delta after each successful spend.
/// </summary>
[CreateAssetMenu(menuName = "Spends/MainCurrencySpend", fileName = "SpendMainCurrencySettings")]
public class SpendMainCurrencySettings : SpendSettingsBase
{
    #region Fields

    [SerializeField] private int _mainCurrencyValue = 50;
    [SerializeField] private int _increaseDeltaValue = 1;

    #endregion

    #region Properties

    /// <summary>
    /// Shows the current price, which changes after every purchase.
    /// </summary>
    public override string Text => SpendValue.ToString();

    public override bool CanSpend => CurrencyManager.Instance.GetCurrencyValue(CurrencyType.Main) >= SpendValue;

    protected virtual int SpendValue => _mainCurrencyValue;

    #endregion

    #region Methods

    public override void Initialize()
    {
        CurrencyManager.Instance.OnUpdateBalanceEvent += InstanceOnUpdateBalance;
    }

    public override void Dispose()
    {
        CurrencyManager.Instance.OnUpdateBalanceEvent -= InstanceOnUpdateBalance;
    }

    /// <summary>
    /// When the balance is too low, nothing happens and the callback is never invoked.
    /// </summary>
    public override void TrySpend(Action<bool> callback)
    {
        if (CanSpend)
        {
            base.TrySpend(callback);
            
            // The next purchase costs more: with defaults 50, then 51, then 52.
            _mainCurrencyValue += _increaseDeltaValue;
            
            // Persists the raised price through the base class.
            Save();
        }
    }

    private void InstanceOnUpdateBalance(CurrencyUpdateData obj)
    {
    }

    #endregion
}
