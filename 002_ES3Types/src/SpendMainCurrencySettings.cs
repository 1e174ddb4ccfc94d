/*
 * Spend option paid in main currency. CanSpend checks the balance against the current price. A
 * successful TrySpend deducts the price, raises the price by a step, saves and then passes the
 * callback to the base. Initialize subscribes to balance updates, which trigger a refresh, and
 * Dispose removes that subscription.
 */
using System;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;

[CreateAssetMenu(menuName = "Spends/MainCurrencySpend", fileName = "SpendMainCurrencySettings")]
public class SpendMainCurrencySettings : SpendSettingsBase
{
    #region Fields

    /// <summary>
    /// The price grows after each successful spend: 50, then 51, then 52 with a step of 1.
    /// </summary>
    [SerializeField] private int _mainCurrencyValue = 50;
    [SerializeField] private int _increaseDeltaValue = 1;

    #endregion

    #region Properties

    public override string Text => SpendValue.ToString();

    public override bool CanSpend => MainMoneyHandler.Instance.IsEnoughCurrency(SpendValue);

    /// <summary>
    /// Subclasses can override this to compute the price some other way.
    /// </summary>
    protected virtual int SpendValue => _mainCurrencyValue;

    #endregion

    #region Methods

    public override void Initialize()
    {
        base.Initialize();
        MainMoneyHandler.Instance.UpdateBalance += InstanceOnUpdateBalance;
    }

    public override void Dispose()
    {
        MainMoneyHandler.Instance.UpdateBalance -= InstanceOnUpdateBalance;
    }

    /// <summary>
    /// When the balance is too low, nothing is paid and the callback gets false.
    /// </summary>
    public override void TrySpend(Action<bool> callback)
    {
        if (CanSpend)
        {
            MainMoneyHandler.Instance.TrySpend(SpendValue);
            
            // The raised price persists through Save.
            _mainCurrencyValue += _increaseDeltaValue;
            
            Save();

            base.TrySpend(callback);
        }
        else
        {
            callback?.Invoke(false);
        }
    }

    private void InstanceOnUpdateBalance(CurrencyUpdateData updateData)
    {
        InvokeRefresh();
    }

    #endregion
}
