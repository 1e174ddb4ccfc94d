using UnityEngine;

/// <summary>
/// The finish area of a level. The row the team runs at the end is set before the finish trigger
/// runs it (CurrentRow); none set means the run cannot happen.
/// </summary>
public class FinishContainer : MonoBehaviour
{
    public FinishRow CurrentRow;
}
