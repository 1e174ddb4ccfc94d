/*
 * Exposes this component's transform position as a connector target's world position.
 */
using UnityEngine;

public class WorldObjectConnectorTransformTarget : MonoBehaviour, IWorldObjectConnectorTarget
{
    public Vector3 WorldObjectPosition
    {
        get
        {
            return base.transform.position;
        }
    }
}
