/*
 * Grows this object's sphere collider from a small radius at a speed that falls off ever faster.
 * It destroys the object once the speed goes negative. The copy tagged as prime disables itself in
 * Start and is never grown.
 */
using UnityEngine;

public class SphereColliderExpansion : MonoBehaviour
{

    public SphereCollider myCollider;
    public SphereColliderExpansion sphereColliderExpansion;
    public float sphereExpansionSpeed = 2;
    public float SphereSlowDownSpeed = 0.05f;
    public float SphereInitialRadius = 0.01f;
    public string primeSphereColliderTag = "Prime Sphere Collider Expansion";
    
    // Start is called before the first frame update
    void Start()
    {
        if(gameObject.tag == primeSphereColliderTag)
        {
            sphereColliderExpansion = gameObject.GetComponent<SphereColliderExpansion>();
            sphereColliderExpansion.enabled = false;
        }
        else
        {
            myCollider = gameObject.GetComponent(typeof(SphereCollider)) as SphereCollider;
            myCollider.radius = SphereInitialRadius;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if(sphereExpansionSpeed >= 0){
            
            myCollider.radius += sphereExpansionSpeed * Time.deltaTime;
            sphereExpansionSpeed -= SphereSlowDownSpeed * Time.deltaTime;
            // With defaults the speed of 2 runs out after about 1.95 seconds, when the radius is
            // near 2.6.
            SphereSlowDownSpeed += 1 * Time.deltaTime;
        }
        else Destroy(gameObject);
    }
}
