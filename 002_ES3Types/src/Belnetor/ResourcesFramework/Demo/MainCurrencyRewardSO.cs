/*
 * Demo reward asset granting main money. It can always be collected, has weight 2, and is shown
 * with the handler's currency sprite and its amount as text.
 */
using UnityEngine;

namespace Belnetor.ResourcesFramework.Demo
{
    [CreateAssetMenu(fileName = "RewardMainMoney", menuName = "Rewards/MainMoney")]
    public class MainCurrencyRewardSO : CurrencyRewardSO<MainMoneyHandler>
    {
        public override bool CanCollect => true;
        public override float RewardWeight => 2f;

        public override string RewardType => "Main Money";
        public override Sprite Sprite => Handler.CurrencyData.Sprite;
        /// <summary>
        /// Amount is the base amount, so the text does not reflect RewardMultiplier.
        /// </summary>
        public override string Text => Amount.ToString();

        public override MainMoneyHandler Handler => MainMoneyHandler.Instance;

        public override string ToString()
        {
            return $"{base.ToString()}. Amount = {AmountToAdd}";
        }
    }
}
