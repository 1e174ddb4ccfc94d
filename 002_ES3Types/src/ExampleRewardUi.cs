/*
 * Test screen whose three buttons log reward chance results. The first and third log Chance on the
 * main reward with arguments 2 and 10. The second builds a two-item list of the default reward and
 * logs every chance before and after picking the best entry.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Belnetor.ResourcesFramework;

public class ExampleRewardUi : MonetizationBaseScreen
{

    [SerializeField]
    private Button firstRewardButton = default;

    [SerializeField]
    private Button secondRewardButton = default;

    [SerializeField]
    private Button chooseRewardButton = default;

    [SerializeField]
    private RewardSO mainReward = default;

    [SerializeField]
    private RewardSO defaultReward;


    public override void Create()
    {
        base.Create();
        firstRewardButton.onClick.AddListener(() =>
        {
            Debug.Log($"first {mainReward.Chance(2, out var chance)}");
        });

        secondRewardButton.onClick.AddListener(() =>
        {
            var rewards = new RewardSO[] { defaultReward, defaultReward }.ToList();

            Debug.Log($"second, count {rewards.Count}");

            // BestReward keeps only rewards whose Chance call returns true, so this list can be
            // empty and print nothing.
            var bestRewards = rewards.BestReward();

            rewards.ForEach(x => Debug.Log($"before {x.Chance()}"));

            bestRewards.ForEach(x => Debug.Log($"best {x.Chance()}"));

            rewards.ForEach(x => Debug.Log($"after {x.Chance()}"));

        });

        chooseRewardButton.onClick.AddListener(() =>
        {
            Debug.Log($"third {mainReward.Chance(10, out var chance)}");
        });
    }
}
