/*
 * Shows its point object while the switch is off and hides it once Set_OnSwitch(true) is called.
 */
using UnityEngine;

public class Static_Object_Switch_Object : MonoBehaviour {

	#region field

	public GameObject m_Point;
	public Static_Object_Switch m_Static_Object_Switch;

	#endregion

	#region Del Func
	void OnDestroy()
	{
		m_Point = null;
		m_Static_Object_Switch = null;
	}
	#endregion

	#region 사용자 정의 함수

	public void Set_OnSwitch( bool _isOn )
	{
		m_Point.SetActive( !_isOn );
	}
	#endregion
}
