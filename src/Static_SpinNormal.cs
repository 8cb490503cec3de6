/*
 * Toggles between two setups: with _isPlay true it hides m_Collider and puts m_SpinNormal on the
 * Default layer, and with false it shows m_Collider and uses the SpinNormalCollider layer.
 */
using UnityEngine;

public class Static_SpinNormal : MonoBehaviour {

	#region field

	public GameObject m_SpinNormal;
	public GameObject m_Collider;

	#endregion

	#region Del Func
	void OnDestroy()
	{
		m_SpinNormal = null;
		m_Collider = null;
	}
	#endregion

	#region 사용자 정의 함수

	// 스페셜 배치 확인   0: SpinNormalCollider   1: Collider 
	public void Set_Show_SpinNormalCollider( bool _isPlay )
	{
		if( _isPlay == true )
		{
			m_Collider.SetActive( false );
			m_SpinNormal.layer = LayerMask.NameToLayer( "Default" );
		}
		else
		{
			m_Collider.SetActive( true );
			m_SpinNormal.layer = LayerMask.NameToLayer( "SpinNormalCollider" );
		}
	}
	#endregion
}
