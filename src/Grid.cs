using UnityEngine;

/// <summary>
/// Turns each mesh vertex into a visible sphere held by a spring to an invisible twin at the same
/// point.
/// </summary>
public class Grid : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject mySphere;
    private MeshRenderer myMeshRenderer;

    void Start()
    {
        //Get the mesh attached to the gameObject
        Mesh grid = GetComponent<MeshFilter>().mesh;
        //Get the vertices of the mesh
        Vector3[] verts = grid.vertices;
        //Create a new gameobject as the parent for all spheres
        GameObject SphereHandler = new GameObject();
        // Both parents sit at the origin so instantiated world positions are not shifted by the
        // parent.
        SphereHandler.transform.position = new Vector3(0,0,0);
        SphereHandler.tag = "Main Spheres";
        GameObject SpringSphereHandler = new GameObject();
        SpringSphereHandler.transform.position = new Vector3(0,0,0);
        SpringSphereHandler.tag = "Spring Spheres";
        //Set the spring to be in y axis
        Vector3 upAxis = new Vector3(0, 1, 0);
        //Instantiate spheres everywhere where there is points
        foreach(Vector3 vert in verts)
        {
            // Vertices are in mesh local space.
            GameObject currentNode = Instantiate(mySphere, transform.TransformPoint(vert), Quaternion.identity, SphereHandler.transform);
            // The twin keeps its rigidbody but loses its renderer and filter below, acting only as
            // the spring's other end.
            GameObject currentSpringSphere = Instantiate(mySphere, transform.TransformPoint(vert), Quaternion.identity, SpringSphereHandler.transform);
            // The prefab must carry a SpringJoint and Rigidbody, or the lines below throw.
            SpringJoint thisSpringSphereJoint = currentNode.GetComponent<SpringJoint>();
            Destroy(currentSpringSphere.GetComponent<MeshRenderer>());
            Destroy(currentSpringSphere.GetComponent<MeshFilter>());
            Rigidbody springSphereBody = currentSpringSphere.GetComponent<Rigidbody>();
            // Anchor 5 units below the visible sphere, in its local space.
            thisSpringSphereJoint.anchor = new Vector3(0,-5,0);
            thisSpringSphereJoint.axis = upAxis;
            thisSpringSphereJoint.connectedBody = springSphereBody;
            


        }


    }
}
