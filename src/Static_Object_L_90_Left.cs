/*
 * Saves the hinge object's local position and rotation in Start and puts them back in Reset, which
 * Static_Object calls when play stops.
 */
using UnityEngine;

public class Static_Object_L_90_Left : MonoBehaviour {

    public Transform m_HingeObject;
    private Vector3 m_StartPos;
    private Quaternion m_StartRotation;

	void Start () {
	    m_StartPos = m_HingeObject.localPosition;
        m_StartRotation = m_HingeObject.localRotation;
	}

    public void Reset() {
        m_HingeObject.localPosition = m_StartPos;
        m_HingeObject.localRotation = m_StartRotation;
    }
}
