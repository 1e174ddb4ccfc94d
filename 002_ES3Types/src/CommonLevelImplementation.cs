/*
 * Empty base class for level-specific setup and teardown, which CommonLevel invokes.
 */
using UnityEngine;

public class CommonLevelImplementation : MonoBehaviour, IFullInititable
{
    public virtual void Initialize()
    {
    }

    public virtual void Dispose()
    {
    }
}
