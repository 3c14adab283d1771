using UnityEngine;

public class SpawnDestroyer : MonoBehaviour
{

    public GameObject DestroyTarget;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only an object tagged "The Ball" triggers removal; both the target and this spawner are
    /// destroyed.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        if(collision.CompareTag("The Ball"))
        {
            //Destroy the target that the one that this should spawn
            Destroy(DestroyTarget);
            //Destroy your self
            Destroy(gameObject);
        }
    }
}
