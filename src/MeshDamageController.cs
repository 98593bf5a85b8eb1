/*
 * Clicking the left mouse button casts a ray from the main camera. On a hit, it finds the stored
 * vertex of the concrete mesh closest to the hit point, then looks that vertex up again by exact
 * equality. Start copies the vertex data into lists once, so later lookups read those lists and
 * not the live mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshDamageController : MonoBehaviour
{
    public MeshFilter concrete;
    public Mesh mesh;
    List<Vector3> vertices = new List<Vector3>();
    List<Vector3> Points = new List<Vector3>();
    List<Vector2> UVs = new List<Vector2>();
    List<int> triangles = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        mesh = concrete.GetComponent<MeshFilter>().mesh;
        // Each index below vertexCount is read from the vertex, triangle and UV arrays alike, so
        // each list holds vertexCount entries.
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            vertices.Add(mesh.vertices[i]);
            triangles.Add(mesh.triangles[i]);
            UVs.Add(mesh.uv[i]);
        }

        Debug.Log("Vertices = " + vertices.Count + " triangles  = " + triangles.Count + " Uvs = " + UVs.Count);
        

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.DrawLine(transform.position, hit.point, Color.red);
                Debug.Log("kjkjnkj");
                raisePoint(findNearestPoint(hit.point));

            }
        }
        if (Input.GetMouseButtonDown(1))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
            }
        }

    }
    /// <summary>
    /// Finds a vertex's index by exact Vector3 equality. This matches because findNearestPoint
    /// returns an element of the same list. When there is no match, an error is logged.
    /// </summary>
    void raisePoint(Vector3 vertice)
    {
        int i = -1;
        for (int k = 0; k < vertices.Count; k++)
        {
            if (vertices[k] == vertice)
            {
                i = k;
                break;
            }
        }
        if (i == -1)
        {
            Debug.LogError("Could not math vertices");
        }
        else
        {
            Vector3 point = vertices[i];
            point.y += 100;

            
        }

    }
    /// <summary>
    /// Vertices are compared in world space through concrete's transform, but the returned value is
    /// the local-space vertex. With an empty list, or with every vertex 999999 or more away, the
    /// zero vector comes back.
    /// </summary>
    Vector3 findNearestPoint(Vector3 point)
    {
        Vector3 finVec = new Vector3();
        float tempDist = 999999;
        for (int i = 0; i < vertices.Count; i++)
        {
            float dist = GetDistance(point, concrete.transform.TransformPoint(vertices[i]));
            if (dist < tempDist)
            {
                tempDist = dist;
                finVec = vertices[i];
            }
        }
        return finVec;
    }

    /// <summary>
    /// Plain Euclidean distance between the two points.
    /// </summary>
    float GetDistance(Vector3 start, Vector3 end)
    {
        return Mathf.Sqrt(Mathf.Pow(start.x - end.x, 2) + Mathf.Pow(start.y - end.y, 2) + Mathf.Pow(start.z - end.z, 2));
    }
}
