/*
 * Pushes this body straight up when an expanding sphere or box trigger reaches it, replacing any
 * earlier velocity.
 */
using UnityEngine;

public class vertexDisplace : MonoBehaviour
{

    public Rigidbody rgdbody;
    public float sphereVertexSpeed = 1.0f;
    public float sphereVelocityOffset = 0.1f;
    public float boxVertexSpeed = 2.0F;
    public float boxVelocityOffset = 0.1F;
    

    // Start is called before the first frame update
    void Start()
    {
        rgdbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider collision)
    {
        if(collision.CompareTag("Sphere Collider Expansion"))
        {
            // A smaller radius gives a faster push, and the offset keeps the divisor above zero.
            // For example, radius 0.4 gives 1/(0.4+0.1) = 2.
            rgdbody.velocity = new Vector3(0,sphereVertexSpeed/(collision.GetComponent<SphereCollider>().radius + sphereVelocityOffset),0);
        }
        else if(collision.CompareTag("Box Collider Expansion"))
        {
            rgdbody.velocity = new Vector3(0,boxVertexSpeed/(collision.GetComponent<BoxCollider>().size.z + boxVelocityOffset),0);
        }
    }
}
