using UnityEngine;

/// <summary>
/// Reads vertices and normals every frame but does nothing with them.
/// </summary>
public class createGrid : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //Get the mesh attached to the gameObject
        Mesh grid = GetComponent<MeshFilter>().mesh;
        //Get the vertices of the mesh
        Vector3[] verts = grid.vertices;
        //Get the normals of the mesh
        Vector3[] normals = grid.normals;

    }
}
