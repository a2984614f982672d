using UnityEngine;

public class ThisRotate : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
	}
    void FixedUpdate()
    {
        // The model turns 1 degree about its local up axis per physics step. At Unity's default
        // 0.02 s step that is 50 degrees per second, whatever the frame rate.
        this.transform.Rotate(Vector3.up, 1f);
    }
}
