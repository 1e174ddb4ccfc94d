/*
 * Activates or deactivates its game object from player statistics read from StatisticsManager.
 * Each serialized condition pairs a statistic type with a target and is met once the value reaches
 * the target. Show evaluates them, combined with OR or AND per useOr, and the other screen
 * callbacks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ConditionUiElement : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private List<ConditionInfo> currentConditions;
    [SerializeField]
    private bool useOr;

    /// <summary>
    /// With useOr one met condition is enough; otherwise every condition must be met.
    /// </summary>
    private bool IsCondition
    {
        get
        {
            foreach (var condition in currentConditions)
            {
                bool isMet = ConditionValue(condition.Type) >= condition.TargetValue;
                // Early exit: in OR mode the first met condition returns true, in AND mode the
                // first unmet one returns false.
                if (isMet == useOr) return isMet;
            }
            // With no early exit, OR mode had nothing met (false) and AND mode had everything met
            // (true); an empty list gives true for AND and false for OR.
            return !useOr;
        }
    }

    private static int ConditionValue(string type)
    {
        switch (type)
        {
            case ConditionUiTypes.WinsCount: return StatisticsManager.Instance.CompletedLevelsCount;
            case ConditionUiTypes.BattlesCount: return StatisticsManager.Instance.BattlesCount;
            // An unrecognised type yields int.MaxValue, so it counts as met for any target.
            default: return int.MaxValue;
        }
    }

    public void Create()
    {
    }

    public void Show()
    {
        gameObject.SetActive(IsCondition);
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Hide()
    {
    }

    [System.Serializable]
    private struct ConditionInfo
    {
        [Enum(typeof(ConditionUiTypes))]
        public string Type;
        public int TargetValue;
    }
}
