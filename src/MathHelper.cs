/*
 * 2D geometry helpers on the x/y plane. They interpolate along a segment or a polyline, convert
 * between directions and angles (degrees, 0 pointing to +y and 90 to +x), and build zig-zag
 * waypoints. _pointOnLine is the building block. _pointOnLineMultiLine maps one global t onto the
 * right segment. CurvePointsBetween places evenly spaced points on the line and pushes them
 * alternately to either side.
 */
using UnityEngine;
using System.Collections.Generic;

public class MathHelper
{
    public static float _getT(float tStart, float tEnd, float tCurrent)
    {
        // This is the inverse of interpolation. For example, (2, 6, 3) gives 0.25. The result
        // isn't clamped, and equal start and end divide by zero.
        return (tCurrent - tStart) / (tEnd - tStart);
    }

    public static Vector3 _pointOnLine(Vector3 LinePointA, Vector3 LinePointB, float t)
    {
        // Only x and y are written, so the returned z is always 0. t isn't clamped, so values
        // outside 0..1 extrapolate past the points.
        Vector3 result = new Vector3();
        float Ax = LinePointB.x - LinePointA.x;
        float Ay = LinePointB.y - LinePointA.y;
        
        if (Ax == 0 && Ay == 0)
        {
            result.x = LinePointA.x;
            result.y = LinePointA.y;
        }
        else
        {
            result.x = (LinePointA.x + t * Ax);
            result.y = (LinePointA.y + t * Ay);
        }

        return result;
    }

    public static Vector3 _pointOnLineMultiLine(List<Vector3> waypoints, float t)
    {
        int AmountLine = waypoints.Count - 1;
        if (t >= 1) return waypoints[AmountLine];
        if (t <= 0) return waypoints[0];

        // Example: 4 waypoints make 3 segments. t = 0.5 picks segment (int)1.5 = 1, and OnePiece
        // is 1/3. T = 0.5 % 0.333 = 0.167, which rescales to 0.5, the midpoint of waypoints 1 and
        // 2. For t strictly between 0 and 1 the list needs at least two waypoints.
        int FromLinePoint = (int)(AmountLine * t);
        Vector3 LinePointA = waypoints[FromLinePoint];
        Vector3 LinePointB = waypoints[FromLinePoint + 1];

        float OnePiece = 1f / (AmountLine);
        float T = t % OnePiece;

        float current_t = _getT(0, OnePiece, T);

        return _pointOnLine(LinePointA, LinePointB, current_t);
    }

    public static float AngleDirectionFromPosition(Vector3 start, Vector3 goal)
    {
        float dirX = goal.x - start.x;
        float dirY = goal.y - start.y;
        // Atan2 takes (x, y), the reverse of the usual order, so the angle is measured from +y
        // toward +x. Straight up gives 0 and to the right gives 90, which matches VectorFromAngle.
        return Mathf.Atan2(dirX, dirY) * 57.2957795f;
    }

    public static Vector3 VectorFromAngle(float currentAngle)
    {
        // This is the inverse of AngleDirectionFromPosition: 0 gives (0, 1) and 90 gives (1, 0).
        return new Vector3(Mathf.Sin((Mathf.PI / 180) * currentAngle), Mathf.Cos((Mathf.PI / 180) * currentAngle));
    }

    public static Vector3 VectorDirectionFromPosition(Vector3 start, Vector3 goal)
    {
        float dirX = goal.x - start.x;
        float dirY = goal.y - start.y;
        float angle = Mathf.Atan2(dirX, dirY);

        // The result is the unit direction toward goal in x/y. When start equals goal, Atan2(0, 0)
        // is 0, so (0, 1) is returned.
        return new Vector3(Mathf.Sin(angle), Mathf.Cos(angle));
    }

    public static Vector3[] CurvePointsBetween(Vector3 start, Vector3 goal, float bouncOffset, int bouncesNumber = 1)
    {
        // The array holds start, then bouncesNumber inner points, then goal. Example: with 2
        // bounces, points at 1/3 and 2/3 of the line are pushed to the right and to the left of
        // the travel direction. When start equals goal, the normalized direction is zero and no
        // offset is applied.
        Vector3[] waypoints = new Vector3[bouncesNumber + 2];
        waypoints[0] = start;
        waypoints[bouncesNumber + 1] = goal;
        Vector3 directionVector = (new Vector3(goal.x,goal.y) - new Vector3(start.x,start.y)).normalized;
        

        for (int i = 1; i <= bouncesNumber; i ++)
        {
            Vector3 linePoint = _pointOnLine(start, goal, i / (float)(bouncesNumber + 1));
            waypoints [i] = linePoint + PrepDirection(i, directionVector) * bouncOffset;
        }
        return waypoints;
    }

    public static Vector3[] CurvePointsBetween(Vector3 start, Vector3 goal, Vector2 bouncOffset, int bouncesNumber)
    {
        Vector3[] waypoints = new Vector3[bouncesNumber + 2];
        waypoints[0] = start;
        waypoints[bouncesNumber + 1] = goal;
        Vector3 directionVector = (new Vector3(goal.x,goal.y) - new Vector3(start.x,start.y)).normalized;
        

        for (int i = 1; i <= bouncesNumber; i ++)
        {
            Vector3 linePoint = _pointOnLine(start, goal, i / (float)(bouncesNumber + 1));
            // Each inner point draws its own offset between bouncOffset.x and bouncOffset.y, so
            // the zig-zag amplitude varies per point.
            waypoints [i] = linePoint + PrepDirection(i, directionVector) * Random.Range(bouncOffset.x, bouncOffset.y);
        }
        return waypoints;
    }

    private static Vector3 PrepDirection(int i, Vector3 direction)
    {
        // Odd i gives the right-hand perpendicular of the direction and even i gives the left-hand
        // one. For direction (1, 0), odd gives (0, -1) and even gives (0, 1).
        return (i % 2 == 0) ? new Vector3(-direction.y, direction.x) : new Vector3(direction.y, -direction.x);
    }

    /// <summary>
    /// Both ends are included, so (5, 5, 5) is true.
    /// </summary>
    public static bool IsRange(int found, int from, int to)
    {
        if (found >= from && found <= to)
        {
            return true;
        }
        return false;
    }
}
