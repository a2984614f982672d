/*
 * Writes the device's shader level, CPU core count, operating system, and graphics device name and
 * version to the Unity log once, when the object wakes.
 */
using UnityEngine;

public class CheckShaderLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        int gShaderLevel = SystemInfo.graphicsShaderLevel;

        Debug.Log("graphicsShaderLevel:" + gShaderLevel);
        Debug.Log("processorCount:" + SystemInfo.processorCount);
        Debug.Log("operatingSystem:" + SystemInfo.operatingSystem);
        Debug.Log("graphicsDeviceName:" + SystemInfo.graphicsDeviceName);
        Debug.Log("graphicsDeviceVersion:" + SystemInfo.graphicsDeviceVersion);

    }
}
