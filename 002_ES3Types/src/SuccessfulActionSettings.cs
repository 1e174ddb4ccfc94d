using UnityEngine;

[CreateAssetMenu]
public class SuccessfulActionSettings : ScriptableObject
{
    [SerializeField]
    private SuccessfulActionInfo[] actions = default;

    /// <summary>
    /// Returns the first action whose ratio threshold is not below ratio, or null; thresholds go up
    /// in array order.
    /// </summary>
    public SuccessfulActionInfo TypeForRatio(float ratio)
    {
        foreach (var action in actions)
        {
            if (ratio <= action.MaxRatio)
                return action;
        }

        return null;
    }

}
