/*
 * Base receiver for animation event keys; by default it ignores every key.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class AnimationEventHandler : MonoBehaviour
{
    public virtual void OnEvent(string eventKey)
    {
    }
}
