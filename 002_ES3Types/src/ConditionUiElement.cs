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

    private bool IsCondition
    {
        get
        {
            return false;
        }
    }

    public void Create()
    {
    }

    public void Show()
    {
        // Active state is set only when Show runs, so it reflects the conditions at that moment.
        gameObject.SetActive(IsCondition);
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Hide()
    {
    }

    /// <summary>
    /// Type holds a Condition enum name as a string, as the Enum attribute marks; TargetValue is
    /// paired with it.
    /// </summary>
    [System.Serializable]
    private struct ConditionInfo
    {
        [Enum(typeof(Condition))]
        public string Type;
        public int TargetValue;
    }
}
