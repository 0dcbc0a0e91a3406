/*
 * Builds a flat render mesh from this object's 2D polygon collider when the object starts. Each
 * collider point becomes a vertex at z 0, and the triangle indices come from a Triangulator given
 * the same points.
 */
using UnityEngine;

public class CustomMesh : MonoBehaviour
{

    PolygonCollider2D polygonCollider;
    void Start()
    {
        Setup();
    }
    void Setup()
    {
        polygonCollider = gameObject.GetComponent<PolygonCollider2D>();
        int totalPointsInShape = polygonCollider.GetTotalPointCount();
        MeshFilter filter = GetComponent<MeshFilter>();
        Mesh msh = new Mesh();
        Vector2[] points = polygonCollider.points;
        Vector3[] vecs = new Vector3[totalPointsInShape];
        for (int i = 0; i < totalPointsInShape; i++)
        {
            Vector2 vec2 = points[i];
            vecs[i] = new Vector3(vec2.x, vec2.y, 0);
        }
        // Vertex i is built from points[i], so the returned indices can be used on vecs unchanged.
        Triangulator tr = new Triangulator(points);
        int[] indices = tr.Triangulate();
        msh.vertices = vecs;
        msh.triangles = indices;
        filter.mesh = msh;
    }
}
