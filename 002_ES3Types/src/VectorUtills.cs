/*
 * Extension helpers for Unity vectors and transforms. The vector Set helpers return a copy with
 * one component replaced, since the vectors are structs. The Transform helpers read, change one
 * component and write back world position or rotation. IsEquals compares vectors within a
 * tolerance, optionally after CorrectAxis keeps a single axis.
 */
using UnityEngine;

public static class VectorUtills
{
    public static Vector3 ToVector3(this Vector2 v2)
    {
        // The two-argument constructor sets z to 0.
        return new Vector3(v2.x, v2.y);
    }

    public static Vector3 Invert(this Vector3 vec)
    {
        return new Vector3(-vec.x, -vec.y, -vec.z);
    }

    public static Vector2 SetY(this Vector2 source, float value)
    {
        return new Vector2(source.x, value);
    }

    public static Vector2 SetX(this Vector2 source, float value)
    {
        return new Vector2(value, source.y);
    }

    public static Vector3 SetZ(this Vector3 source, float value)
    {
        return new Vector3(source.x, source.y, value);
    }

    public static Vector3 SetY(this Vector3 source, float value)
    {
        return new Vector3(source.x, value, source.z);
    }

    public static Vector3 SetX(this Vector3 source, float value)
    {
        return new Vector3(value, source.y, source.z);
    }

    public static Vector3 CorrectAxis(this Vector3 vector, VectorAxis axis)
    {
        // Zeroes the other two components; any other VectorAxis value returns the vector
        // unchanged.
        switch (axis)
        {
            case VectorAxis.X:
                vector.y = 0;
                vector.z = 0;
                break;
            case VectorAxis.Y:
                vector.x = 0;
                vector.z = 0;
                break;
            case VectorAxis.Z:
                vector.x = 0;
                vector.y = 0;
                break;
        }
        return vector;
    }

    public static void SetZRotation(this Transform transform, float value)
    {
        // Works in world space: reads the current Euler angles in degrees, replaces one and
        // rebuilds the rotation; the other two rotation helpers do the same for their axis.
        var rot = transform.eulerAngles;
        rot.z = value;
        transform.rotation = Quaternion.Euler(rot);
    }    
    
    public static void SetYRotation(this Transform transform, float value)
    {
        var rot = transform.eulerAngles;
        rot.y = value;
        transform.rotation = Quaternion.Euler(rot);
    }    
    
    public static void SetXRotation(this Transform transform, float value)
    {
        var rot = transform.eulerAngles;
        rot.x = value;
        transform.rotation = Quaternion.Euler(rot);
    }

    public static void SetZPosition(this Transform transform, float value)
    {
        // Sets world position, not localPosition.
        var pos = transform.position;
        pos.z = value;
        transform.position = pos;
    }

    public static void SetYPosition(this Transform transform, float value)
    {
        var pos = transform.position;
        pos.y = value;
        transform.position = pos;
    }

    public static void SetXPosition(this Transform transform, float value)
    {
        var pos = transform.position;
        pos.x = value;
        transform.position = pos;
    }

    public static bool IsEquals(this Vector3 vector1, Vector3 vector2, float accuracy = 0.01f)
    {
        // The tolerance is compared to the squared distance, so the default 0.01 accepts points
        // less than 0.1 apart.
        return Vector3.SqrMagnitude(vector1 - vector2) < accuracy;
    }

    public static bool IsEquals(this Vector3 vector1, Vector3 vector2, VectorAxis axis, float accuracy = 0.01f)
    {
        // Both vectors keep only the chosen axis before the comparison: with X, (1,5,0) and
        // (1.05,0,9) count as equal, since only 0.05 on x remains, which squares to 0.0025.
        return CorrectAxis(vector1, axis).IsEquals(CorrectAxis(vector2, axis), accuracy);
    }
}
