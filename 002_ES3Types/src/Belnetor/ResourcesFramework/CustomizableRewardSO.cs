/*
 * Reward that, when collected, adds the subclass's DataForAdd to its singleton resource Handler.
 */
namespace Belnetor.ResourcesFramework
{
    public abstract class CustomizableRewardSO<H, D> : RewardSO where H : ResourceHandler<H, D>, new()
    {
        public abstract H Handler { get; }
        protected abstract D DataForAdd { get; }

        public override void Collect()
        {
            Handler.AddResource(DataForAdd);
        }
    }
}
