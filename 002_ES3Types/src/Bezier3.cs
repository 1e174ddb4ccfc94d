/*
 * Samples and draws a quadratic Bézier curve defined by three control points. BezierData reads
 * Transform positions at call time, while BezierDataInfo carries already captured vectors. Every
 * overload reduces to the Vector3 forms of GetPoint and GetBezierPoints. Drawing samples the whole
 * curve at percentage 1 and joins consecutive samples with line segments.
 */
using System;
using UnityEngine;

[Serializable] 
public struct BezierData
{
    public Transform Point1;
    public Transform Point2;
    public Transform Point3;
    public int       Amount;

    /// <summary>
    /// Copies the three current positions into a snapshot, so later Transform moves do not change
    /// it; all three Transforms must be assigned.
    /// </summary>
    public BezierDataInfo Info
    {
        get
        {
            return new BezierDataInfo
            {
                Point1 = Point1.position,
                Point2 = Point2.position,
                Point3 = Point3.position,
                Amount = Amount
            };
        }
    }
}

public static class BezierUtils
{
    public static Vector3[] GetPoints(this BezierData data, float percentage = 1)
    {
        return GetBezierPoints(data.Point1.position, data.Point2.position, data.Point3.position, data.Amount,
            percentage);
    }
    
    public static Vector3[] GetPoints(this BezierDataInfo data, float percentage = 1)
    {
        return GetBezierPoints(data.Point1, data.Point2, data.Point3, data.Amount,
            percentage);
    }

    public static Vector3[] GetBezierPoints(BezierData data, float percentage = 1)
    {
        return GetBezierPoints(data.Point1.position, data.Point2.position, data.Point3.position, data.Amount,
            percentage);
    }
    
    public static Vector3[] GetBezierPoints(BezierDataInfo data, float percentage = 1)
    {
        return GetBezierPoints(data.Point1, data.Point2, data.Point3, data.Amount,
            percentage);
    }

    public static Vector3 GetPoint(this BezierData data, float t)
    {
        return GetPoint(data.Point1.position, data.Point2.position, data.Point3.position, t);
    }
    
    public static Vector3 GetPoint(this BezierDataInfo data, float t)
    {
        return GetPoint(data.Point1, data.Point2, data.Point3, t);
    }

    public static Vector3 GetPoint(Vector3 point1, Vector3 point2, Vector3 point3, float t)
    {
        // Nested lerps evaluate the quadratic curve: for points (0,0,0), (2,2,0), (4,0,0) and t
        // 0.5, the inner lerps give (1,1,0) and (3,1,0), and the result is (2,1,0).
        return Vector3.Lerp(Vector3.Lerp(point1, point2, t), Vector3.Lerp(point2, point3, t), t);
    }

    public static Vector3[] GetBezierPoints(Vector3 point1, Vector3 point2, Vector3 point3, int amount,
        float percentage = 1)
    {
        // Zero amount returns an empty array, and a negative amount throws OverflowException here.
        var result = new Vector3[amount];

        // Mathf.Max keeps the divisor at least 1, so an amount of 1 yields only t 0, which is
        // point1.
        for (var i = 0; i < amount; i++)
        {
            // t runs from 0 to 1 scaled by percentage; with amount 4 and percentage 1, t is 0, 1/3,
            // 2/3 and 1.
            result[i] = GetPoint(point1, point2, point3, (float) i / Mathf.Max(amount - 1, 1) * percentage);
        }

        return result;
    }

    public static void DrawGizmos(this BezierData data)
    {
        DrawGizmosForInfo(data.Info);
    }
    
    public static void DrawGizmos(this BezierDataInfo data)
    {
        DrawGizmosForInfo(data);
    }

    public static void DrawDebugLines(this BezierData data, float duration = 10)
    {
        DrawDebugLines(data.Point1.position, data.Point2.position, data.Point3.position, data.Amount, duration);
    }
    
    public static void DrawDebugLines(this BezierDataInfo data, float duration = 10)
    {
        DrawDebugLines(data.Point1, data.Point2, data.Point3, data.Amount, duration);
    }

    /// <summary>
    /// Duration is how long, in seconds, each blue line stays visible.
    /// </summary>
    public static void DrawDebugLines(Vector3 point1, Vector3 point2, Vector3 point3, int amount, float duration = 10)
    {
        var bezierPoints = GetBezierPoints(point1, point2, point3, amount);

        // Each segment runs from sample i-1 to sample i; for i 0 the clamp makes a zero-length
        // segment, so n samples give n-1 visible segments.
        for (int i = 0; i < bezierPoints.Length; i++)
        {
            var indexOfLastElement = i - 1;
            if (indexOfLastElement < 0)
            {
                indexOfLastElement = 0;
            }

            var lineStart = bezierPoints[indexOfLastElement];
            var lineEnd = bezierPoints[i];
            Debug.DrawLine(lineStart, lineEnd, Color.blue, duration);
        }
    }

    private static void DrawGizmosForInfo(BezierDataInfo data)
    {
        // These two lines draw the control polygon before the sampled curve; Gizmos calls only
        // take effect during Unity's gizmo drawing.
        Gizmos.DrawLine(data.Point1, data.Point2);
        Gizmos.DrawLine(data.Point2, data.Point3);

        DrawGizmos(data.Point1, data.Point2, data.Point3, data.Amount);
    }

    private static void DrawGizmos(Vector3 point1, Vector3 point2, Vector3 point3, int amount)
    {
        var bezierPoints = GetBezierPoints(point1, point2, point3, amount);
        for (int i = 0; i < bezierPoints.Length; i++)
        {
            var indexOfLastElement = i - 1;
            if (indexOfLastElement < 0)
            {
                indexOfLastElement = 0;
            }

            var lineStart = bezierPoints[indexOfLastElement];
            var lineEnd = bezierPoints[i];
            Gizmos.DrawLine(lineStart, lineEnd);
        }
    }
}
