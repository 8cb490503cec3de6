/*
 * Drives a SliderJoint2D motor back and forth. Start sets the collider's layer and launches Loop,
 * which runs the motor at m_MoveSpeed and then, in every m_MoveTime period, turns it off for the
 * last 0.2 s and restarts it reversed.
 */
using System.Collections;
using UnityEngine;

public class Static_SliderNormal : MonoBehaviour {

	#region fields

	public SliderJoint2D m_SliderJoint2D;
	public GameObject m_SliderAreaCollider;
	public BoxCollider2D m_NormalCollider;

	public float m_MoveSpeed;
	public float m_MoveTime;

	bool m_isDirection_Up;

	#endregion

	#region Del Func
	void OnDestroy()
	{
		StopAllCoroutines();

		m_SliderJoint2D = null;

		m_SliderAreaCollider = null;
		m_NormalCollider = null;
	}
	#endregion

	#region unity func

	// Use this for initialization
	void Start () 
	{
		m_NormalCollider.gameObject.layer = LayerMask.NameToLayer( "SliderNormal" );

		if( m_MoveSpeed <= 0 )
		{
			m_isDirection_Up = true;
		}
		else
		{
			m_isDirection_Up = false;
		}

		StartCoroutine( "Loop" );
	}

	#endregion

	#region 사용자 정의 함수
	IEnumerator Loop()
	{
		JointMotor2D _motor = m_SliderJoint2D.motor;
		// JointMotor2D is a struct, so the copy is changed and then assigned back, because editing
		// the copy alone does nothing.
		_motor.motorSpeed = m_MoveSpeed;
		m_SliderJoint2D.motor = _motor;

		while( true )
		{
			// With m_MoveTime 2, the motor drives for 1.8 s, is off for 0.2 s and then drives the
			// other way, so each direction lasts 2 s.
			yield return new WaitForSeconds( m_MoveTime - 0.2f );

			m_SliderJoint2D.useMotor = false;

			yield return new WaitForSeconds( 0.2f );

			m_SliderJoint2D.useMotor = true;

			_motor.motorSpeed = -_motor.motorSpeed;
			m_SliderJoint2D.motor = _motor;
		}
	}

	// 스페셜 배치 확인   0: SliderAreaCollider   1: Collider 
	public void Set_Show_SliderAreaCollider( bool _isPlay )
	{
		if( _isPlay == true )
		{
			m_SliderAreaCollider.SetActive( false );
			m_NormalCollider.gameObject.layer = LayerMask.NameToLayer( "Default" );
		}
		else
		{
			m_SliderAreaCollider.SetActive( true );
			m_NormalCollider.gameObject.layer = LayerMask.NameToLayer( "SliderNormal" );
		}
	}


	#endregion
}
