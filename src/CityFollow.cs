/*
 * Moves the object along its own forward axis by a step that other code writes into delta;
 * LateUpdate applies that step once and then clears it. Update only logs while the left mouse
 * button is held and the mouse moves.
 */
using UnityEngine;

public class CityFollow : MonoBehaviour
{
    public float distance;
    public float delta;
    public float n = 0.03f;

    public float inity;
    Vector3 tmp;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    // Use this for initialization
    void Start()
    {
        inity = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
         
        }
        if (Input.GetMouseButton(0))
        {
            if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
            {
                Debug.Log("aaa");
            }
        }

    }

    public void LateUpdate()
    {
        // Example: delta = 10 with n = 0.03 moves the object 0.3 units forward. Resetting delta to
        // 0 makes each value apply for one frame only.
        if (delta != 0)
        {
            Debug.Log("distance:" + delta);
            transform.position += transform.forward * delta * n;
            delta = 0;
        }
    }

  
}
