using UnityEngine;

public static class RotationController
{
    /// <summary>
    /// Turns the transform around Y toward the point by the fraction t of the way.
    /// </summary>
    public static void LookAt(Transform transform, Vector3 point, float t)
    {
        Vector3 direction = point - transform.position;
        direction.y = 0f;
        if (direction == Vector3.zero)
            return;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), t);
    }
}
