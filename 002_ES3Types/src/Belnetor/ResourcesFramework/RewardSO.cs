using UnityEngine;

namespace Belnetor.ResourcesFramework
{
    /// <summary>
    /// Base reward asset with display data and a collect action; Use does nothing unless a subclass
    /// overrides it.
    /// </summary>
    public abstract class RewardSO : ScriptableObject
    {
        public abstract bool CanCollect { get; }
        public abstract float RewardWeight { get; }
        public abstract string RewardType { get; }
        public abstract Sprite Sprite { get; }
        public abstract string Text { get; }

        public abstract void Collect();

        public virtual string Id => null;

        /// <summary>
        /// Rolls this reward: chance is RewardWeight (times multiplier) taken as a probability.
        /// </summary>
        public bool Chance(out float chance) => Chance(1, out chance);

        public bool Chance(int multiplier, out float chance)
        {
            chance = RewardWeight * multiplier;
            return Random.value < chance;
        }

        public float Chance() => RewardWeight;

        public Sprite Icon => Sprite;
        public string Type => RewardType;
        /// <summary>
        /// The amount a reward with an amount grants, otherwise one item.
        /// </summary>
        public int Count => this is IHasAmount hasAmount ? hasAmount.Amount : 1;

        public virtual void Use()
        {
            return;
        }
    }
}
