using UnityEngine;

public static class RayUtils
{
    /// <summary>
    /// The ray kept level in world space: its direction loses the vertical part.
    /// </summary>
    public static Ray ToWorldSpace(this Ray ray)
    {
        return new Ray(ray.origin, new Vector3(ray.direction.x, 0f, ray.direction.z));
    }

    /// <summary>
    /// The first hit within distance on the mask, or an empty hit (point at the origin).
    /// </summary>
    public static RaycastHit Hit(this Ray ray, float distance, LayerMask mask)
    {
        Physics.Raycast(ray, out RaycastHit hit, distance, mask);
        return hit;
    }
}
