/*
 * Calls a registered action whenever the device acceleration rises on any axis by more than
 * m_checkValue between two frames, as in a sharp shake.
 */
using UnityEngine;

public class OpenGMControl : MonoBehaviour 
{
	private System.Action OpenGMFunc;
    public void SetAction(System.Action act){
        OpenGMFunc = act;
    }

	// Update is called once per frame
	void Update () 
	{
		// Get Values
		m_newAcceleration = Input.acceleration;
		m_detalAcceleration = m_newAcceleration - m_oldAcceleration;
		m_oldAcceleration = m_newAcceleration;
		// Only increases count: with the threshold at 2, a change of +2.5 on x fires and -2.5 does
		// not. It fires on every frame where the condition holds.
		if(m_detalAcceleration.x > m_checkValue || m_detalAcceleration.y > m_checkValue || m_detalAcceleration.z > m_checkValue) 
		{
			if(OpenGMFunc != null) {
				OpenGMFunc();
			}
		}
	}

	[SerializeField]
	private float m_checkValue = 2.0f;

	private Vector3 m_detalAcceleration;
	private Vector3 m_oldAcceleration;
	private Vector3 m_newAcceleration;
}
