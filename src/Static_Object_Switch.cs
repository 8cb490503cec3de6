/*
 * A pressable switch: entering its trigger hides the linked object's point and lowers the switch,
 * Reset raises it with the trigger off, and On arms the trigger while deactivating m_Collider.
 */
using UnityEngine;
using COMMON;

public class Static_Object_Switch : MonoBehaviour {

	#region field

	public Static_Object_Switch_Object m_SwitchObject;
	public GameObject m_Collider;

	#endregion

	#region Del Func
	void OnDestroy()
	{
		m_SwitchObject = null;
		m_Collider = null;
	}
	#endregion

	#region collider func

	void OnTriggerEnter2D( Collider2D _target )
	{
		// This fires for any entering collider, because no tag is checked.
		m_SwitchObject.Set_OnSwitch( true );
		transform.localPosition = new Vector3( 0.0f, 0.04f, 0.1f );
	}
	#endregion

	#region 사용자 정의 함수

	// 초기화
	public void Reset()
	{
		transform.localPosition = new Vector3( 0.0f, 0.13f, 0.1f );
		GetComponent<BoxCollider2D>().enabled = false;
		m_Collider.SetActive (true);
	}

	// 스위치 On
	public void On()
	{
		GetComponent<BoxCollider2D>().enabled = true;
		m_Collider.SetActive (false);
	}
	#endregion
}
