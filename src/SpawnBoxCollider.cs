using UnityEngine;

/// <summary>
/// Spawns one expanding bar at this object and parents it here.
/// </summary>
public class SpawnBoxCollider : MonoBehaviour
{

    public GameObject rectMesh;
    public GameObject BoxColliderInstance;
    

    // Start is called before the first frame update
    void Start()
    {
        BoxColliderInstance = Instantiate(rectMesh, transform.position, transform.rotation);
        // The new tag differs from the prime tag, so BoxColliderExpansion on the copy will run its
        // expansion path.
        BoxColliderInstance.tag = "Box Collider Expansion";
        BoxColliderExpansion boxScript = BoxColliderInstance.GetComponent<BoxColliderExpansion>();
        boxScript.enabled = true;
        BoxColliderInstance.transform.SetParent(gameObject.transform);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
