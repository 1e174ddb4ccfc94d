/*
 * Extension methods that rank a reward list by the out value of Chance, keeping only rewards whose
 * Chance call returns true.
 */
using System.Collections.Generic;
using System.Linq;
using Belnetor.ResourcesFramework;


public static class ResourceUtils
{
    /// <summary>
    /// Chance is called again for the sort key, and count caps the result, one by default.
    /// </summary>
    public static List<RewardSO> BestReward(this IList<RewardSO> rewards, int count = 1)
            => rewards.Where(x => x.Chance(out var chance))
                     .OrderByDescending(x => { x.Chance(out var chance); return chance; })
                     .Take(count)
                     .ToList();

    public static List<RewardSO> WorstReward(this IList<RewardSO> rewards, int count = 1)
            => rewards.Where(x => x.Chance(out var chance))
                      .OrderBy(x => { x.Chance(out var chance); return chance; })
                      .Take(count)
                      .ToList();

}
