using UnityEngine;

/// <summary>
/// Camera rig: this object moves and turns, and child 0 must hold the Camera used for zoom and view
/// switching.
/// </summary>
public class cameraLook : MonoBehaviour
{

    public GameObject sphereMesh;
    public float rotateSpeed = 90;
    public float moveSpeed = 2;
    public int layerMask_ClickSurface = 10;
    public float rayMaxDistance = 1000;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Fire1"))
        {
            Ray ray;                                                //the ray
            RaycastHit hit;
            
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The mask shifts the layer index into a bit; with the default 10 only layer 10 is
            // hit.
            bool isHit = Physics.Raycast(ray, out hit, rayMaxDistance, 1 << layerMask_ClickSurface);
            
            if(isHit){
                // Spawned at the hit point with the hit object's rotation; a tag other than the
                // prime tag keeps its expansion enabled.
                GameObject instantiatedSphere = Instantiate(sphereMesh, hit.point, hit.transform.rotation);  //intstatiate the planet
                instantiatedSphere.tag = "Sphere Collider Expansion";
                SphereColliderExpansion sphereExpandScript = instantiatedSphere.GetComponent<SphereColliderExpansion>();
                sphereExpandScript.enabled = true;
            }
        }

        // Moving Along X and Z Plane Relative to Camera And Keys W and S
        if(Input.GetKey(KeyCode.W)) transform.Translate(moveSpeed * Vector3.forward * Time.deltaTime, Space.Self);
        if(Input.GetKey(KeyCode.S)) transform.Translate(moveSpeed * Vector3.back * Time.deltaTime, Space.Self);

        // Moving Along X and Z Plane Relative to Camera And Keys A and D
        if(Input.GetKey(KeyCode.A)) transform.Translate(moveSpeed * Vector3.left * Time.deltaTime, Space.Self);
        if(Input.GetKey(KeyCode.D)) transform.Translate(moveSpeed * Vector3.right * Time.deltaTime, Space.Self);

        // Zoom differs by mode: orthographic changes size at a fifth of move speed, perspective
        // moves the child along its own forward.
        if(transform.GetChild(0).GetComponent<Camera>().orthographic) {

        //zooming in and out using Q and E (this is for increment of the orthographc camera)
            if(Input.GetKey(KeyCode.Q)) transform.GetChild(0).GetComponent<Camera>().orthographicSize += (-moveSpeed/5) * Time.deltaTime;
            if(Input.GetKey(KeyCode.E)) transform.GetChild(0).GetComponent<Camera>().orthographicSize += (moveSpeed/5) * Time.deltaTime;       

        }
        else{

            if(Input.GetKey(KeyCode.Q)) transform.GetChild(0).Translate(-moveSpeed * transform.GetChild(0).forward * Time.deltaTime, Space.World);
            if(Input.GetKey(KeyCode.E)) transform.GetChild(0).Translate(moveSpeed * transform.GetChild(0).forward * Time.deltaTime, Space.World);

        }

        // Turning is about world up so the rig stays level.
        if(Input.GetKey(KeyCode.Z)) transform.Rotate(rotateSpeed * Vector3.up * Time.deltaTime, Space.World);
        if(Input.GetKey(KeyCode.C)) transform.Rotate(rotateSpeed * Vector3.down * Time.deltaTime, Space.World);

        if(Input.GetMouseButton(1))
        {
            // Right-drag turns by horizontal mouse motion, scaled by rotateSpeed.
            float RotationAmount = Input.GetAxis("Mouse X") * rotateSpeed;
            transform.Rotate(0f,RotationAmount * Time.deltaTime,0f, Space.World);
        }
        
        if(Input.GetMouseButtonDown(2)){
            
            // Middle click toggles between perspective and flat views.
            transform.GetChild(0).GetComponent<Camera>().orthographic = !transform.GetChild(0).GetComponent<Camera>().orthographic;
        }


    }
}
