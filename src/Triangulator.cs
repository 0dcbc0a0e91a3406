/*
 * Triangulates by ear clipping over a list of outline indices. Area decides the walking direction.
 * Each pass clips the first corner that IsEar accepts, and IsEar uses Cross and Inside. Tracing
 * the square (0,0),(1,0),(1,1),(0,1) gives [3,0,1, 1,2,3].
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon, convex or not, into triangles by ear clipping. The indices point into
/// the points given.
/// </summary>
public class Triangulator
{
    private Vector2[] points;

    public Triangulator(Vector2[] points)
    {
        this.points = points;
    }

    public int[] Triangulate()
    {
        List<int> triangles = new List<int>();
        int n = points.Length;
        if (n < 3)
        {
            return triangles.ToArray();
        }
        // Work on a counter-clockwise outline so that an ear is a left turn.
        List<int> outline = new List<int>();
        // A negative area means a clockwise outline. Its indices are then added in reverse, so
        // every convex corner turns left.
        bool counterClockwise = Area() > 0;
        for (int i = 0; i < n; i++)
        {
            outline.Add(counterClockwise ? i : n - 1 - i);
        }
        // Each pass clips at most one ear, so guard caps the passes at 2n. If no ear can be found,
        // the loop ends instead of spinning.
        int guard = 2 * n;
        while (outline.Count > 3 && guard-- > 0)
        {
            for (int i = 0; i < outline.Count; i++)
            {
                int a = outline[(i + outline.Count - 1) % outline.Count];
                int b = outline[i];
                int c = outline[(i + 1) % outline.Count];
                if (IsEar(outline, a, b, c))
                {
                    triangles.Add(a);
                    triangles.Add(b);
                    triangles.Add(c);
                    // Removing the middle corner b shrinks the outline. The next pass restarts
                    // from index 0 with new neighbours.
                    outline.RemoveAt(i);
                    break;
                }
            }
        }
        // With more than three indices left after the guard runs out, those corners get no
        // triangles.
        if (outline.Count == 3)
        {
            triangles.Add(outline[0]);
            triangles.Add(outline[1]);
            triangles.Add(outline[2]);
        }
        return triangles.ToArray();
    }

    /// <summary>
    /// Twice the signed area: positive for a counter-clockwise outline.
    /// </summary>
    float Area()
    {
        float area = 0;
        for (int i = 0; i < points.Length; i++)
        {
            Vector2 p = points[i];
            Vector2 q = points[(i + 1) % points.Length];
            // Shoelace term; a square with side 1 traversed counter-clockwise sums to 2.
            area += p.x * q.y - q.x * p.y;
        }
        return area;
    }

    bool IsEar(List<int> outline, int a, int b, int c)
    {
        // A zero or negative cross product marks a reflex or collinear corner, which cannot be an
        // ear.
        if (Cross(points[a], points[b], points[c]) <= 0)
        {
            return false;
        }
        foreach (int p in outline)
        {
            if (p != a && p != b && p != c && Inside(points[p], points[a], points[b], points[c]))
            {
                return false;
            }
        }
        return true;
    }

    static float Cross(Vector2 a, Vector2 b, Vector2 c)
    {
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }

    static bool Inside(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
    {
        // The comparisons use >= 0, so a point on an edge counts as inside and blocks the ear.
        return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
    }
}
