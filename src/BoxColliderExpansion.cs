/*
 * Grows this object's scale every frame at a speed that falls off ever faster, then snaps it back
 * and starts again. Start disables the copy tagged as the prime one. Other copies shrink their
 * collider to a unit cube, so its extent follows only the scale.
 */
using UnityEngine;

public class BoxColliderExpansion : MonoBehaviour
{

    public BoxCollider myCollider;
    public BoxColliderExpansion boxColliderExpansion;
    public float boxOriginalExpansionSpeed = 20;
    public float boxExpansionSpeed = 20f;
    public float boxOriginalSlowDownSpeed = 1f;
    public float boxSlowDownSpeed = 1f;
    public float boxOriginalSlowDownAcc = 1;
    public float boxSlowDownAcc = 1;
    public float boxOriginalRetriggerSpeed = 3f;
    public float boxRetriggerSpeed = 3f;
    public string primeBoxColliderTag = "Prime Box Collider Expansion";
    
    // Start is called before the first frame update
    void Start()
    {
        if(gameObject.tag == primeBoxColliderTag)
        {
            boxColliderExpansion = gameObject.GetComponent<BoxColliderExpansion>();
            boxColliderExpansion.enabled = false;
        }
        else
        {
            myCollider = gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            // Box size is fixed at one here, so the size.z that vertexDisplace divides by stays 1
            // and every box push is the same.
            myCollider.size = new Vector3(1, 1, 1);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if(boxExpansionSpeed >= 0){
            
            myCollider.transform.localScale += new Vector3((boxExpansionSpeed * Time.deltaTime),(boxExpansionSpeed * Time.deltaTime),(boxExpansionSpeed * Time.deltaTime));
            boxExpansionSpeed -= boxSlowDownSpeed * Time.deltaTime;
            boxSlowDownSpeed += boxSlowDownAcc * Time.deltaTime;
        }
        // With defaults, slow-down reaches 3 after about two seconds, while speed has fallen only
        // from 20 to about 16. So this reset, not speed reaching zero, ends each cycle.
        if(boxSlowDownSpeed >= boxRetriggerSpeed)
        {
            myCollider.transform.localScale = new Vector3(40,1,1);
            boxExpansionSpeed = boxOriginalExpansionSpeed;
            boxSlowDownSpeed = boxOriginalSlowDownSpeed;
        }
    }
}
