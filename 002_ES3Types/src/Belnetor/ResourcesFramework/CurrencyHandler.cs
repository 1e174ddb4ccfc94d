/*
 * Keeps one integer currency balance per singleton handler type and persists it under the
 * subclass's SaveKey. Initialize loads the balance and falls back to the CurrencyDataSO default
 * when nothing is saved. Each add or remove passes through ChangeBalance, which raises
 * UpdateBalance with the new and old values, and is then saved at once. Balance reads 0 until
 * Initialize has run.
 */
using UnityEngine;
using System;

namespace Belnetor.ResourcesFramework
{
    public abstract class CurrencyHandler<U> : ResourceHandler<U, int> where U : ResourceSingleton<U>, new()
    {
        public event Action<CurrencyUpdateData> UpdateBalance;

        [SerializeField] private CurrencyDataSO _currencyData;

        /// <summary>
        /// Every currency handler shares this file, and SaveKey keeps their entries apart.
        /// </summary>
        private const string SaveFilePath = "СurrenciesData.es3";

        public CurrencyDataSO CurrencyData => _currencyData;

        protected int _balance;
        public int Balance => _balance;
        protected abstract string SaveKey { get; }

        public override void Initialize()
        {
            LoadData();
        }

        public bool IsEnoughCurrency(int needAmount)
        {
            return needAmount <= Balance;
        }

        public override void AddResource(int addValue)
        {
            ChangeBalance(addValue);
            SaveData();
        }

        public override void RemoveResource(int removeValue)
        {
            ChangeBalance(-removeValue);
            SaveData();
        }

        public override void SaveData()
        {
            SaveSystem.SaveDataValue(SaveFilePath, SaveKey, Balance, SaveEncryption);
        }

        public override void LoadData()
        {
            _balance = SaveSystem.LoadDataValue(SaveFilePath, SaveKey, CurrencyData.DefaultValue, SaveEncryption);
        }

        public bool TrySpend(int amount)
        {
            // Checking first lets a failed spend return false, because RemoveResource alone would
            // just leave the balance unchanged.
            if (amount > _balance) return false;

            RemoveResource(amount);
            return true;
        }

        private void ChangeBalance(int additionalValue)
        {
            var newBalance = Balance + additionalValue;

            // A change that would go below zero is dropped and raises no event. With a balance of
            // 30, removing 50 leaves 30, and the caller still saves.
            if (newBalance < 0)
                return;

            // Built before the write, so oldBalance keeps the previous value: a balance of 100
            // plus 20 gives newBalance 120 and oldBalance 100.
            CurrencyUpdateData updateData = new CurrencyUpdateData(newBalance, Balance);

            var handler = UpdateBalance;

            // The balance is written before its listeners run, so they read the new Balance.
            _balance = newBalance;

            if (handler != null)
                handler(updateData);
        }
    }

    public struct CurrencyUpdateData
    {
        public int newBalance;
        public int oldBalance;

        public CurrencyUpdateData(int newBalance, int oldBalance)
        {
            this.newBalance = newBalance;
            this.oldBalance = oldBalance;
        }
    }
}
