using UnityEngine;

[CreateAssetMenu]
public class SuccessfulActionSettings : ScriptableObject
{
    [SerializeField]
    private SuccessfulActionInfo[] actions = default;

    /// <summary>
    /// Returns the first action whose inclusive range holds ratio, or null. Where ranges overlap,
    /// array order decides.
    /// </summary>
    public SuccessfulActionInfo TypeForRatio(float ratio)
    {
        foreach (var action in actions)
        {
            if (ratio >= action.Left && ratio <= action.Right)
                return action;
        }

        return null;
    }

}
