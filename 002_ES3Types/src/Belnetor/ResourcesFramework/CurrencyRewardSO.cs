using UnityEngine;

namespace Belnetor.ResourcesFramework
{
    public abstract class CurrencyRewardSO<H> : CustomizableRewardSO<H, int>, IHasAmount where H : ResourceHandler<H,int>, new()
    {
        [SerializeField] protected int amountToAdd;
        public float RewardMultiplier { get; set; } = 1f;

        public int Amount => AmountToAdd;
        public int AmountToAdd => amountToAdd;
        /// <summary>
        /// The amount is scaled by RewardMultiplier and truncated; 100 at 1.5 grants 150.
        /// </summary>
        protected override int DataForAdd => (int)(AmountToAdd * RewardMultiplier);
    }
}
