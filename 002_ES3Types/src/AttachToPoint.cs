/*
 * Copies _point's world position and rotation onto this object every frame so it follows that
 * point.
 */
using UnityEngine;

public class AttachToPoint : MonoBehaviour
{
    [SerializeField] private Transform _point;

    private void Update()
    {
        transform.position = _point.position;
        transform.rotation = _point.rotation;
    }
}
