using System.Collections;
using UnityEngine;
using COMMON;

public class Static_Object_Marble : MonoBehaviour {

	#region field

	Vector3 m_Teleport_StartPos = Vector3.zero;   // 텔레포트 시작 좌표

	Vector3 m_Teleport_EndPos = Vector3.zero;   // 텔레포트 도착 좌표
	Transform m_Teleport_EndTF;   // 도착 텔레포트

	float m_Goal_Move_Speed = 0.07f;   // 목표지점 이동 속도
	float m_Goal_Scale_Speed = 0.02f;   // 목표지점 축소 속도

	Vector3 m_InitPos;   // 초기 좌표
	Vector3 m_InitScale;   // 초기 크기

	Transform m_Transform;
	Rigidbody2D m_Rigidbody2D;

	#endregion

	#region Del Func
	void OnDestroy()
	{
		StopAllCoroutines();

		m_Transform = null;

		m_Teleport_EndTF = null;

		m_Rigidbody2D = null;
	}
	#endregion

	#region unity func

	// Use this for initialization
	void Start () 
	{
		m_Transform = transform;

		m_InitPos = m_Transform.localPosition;
		m_InitScale = m_Transform.localScale;

		m_Rigidbody2D = GetComponent<Rigidbody2D>();  
	}

	#endregion

	#region 사용자 정의 함수

	// 초기화
	public void Reset()
	{
		// A teleport under way is ended, and the scale and collider it took are given back.
		StopCoroutine( "TeleportLoop" );
		transform.localScale = m_InitScale;
		GetComponent<CircleCollider2D>().enabled = true;

		transform.localPosition = m_InitPos;

		transform.localEulerAngles = Vector3.zero;
	}

	// 텔레포트
	public void Teleport(Vector3 _TargetStartPos, Transform _TargetEndTF)
	{
		m_Teleport_StartPos = _TargetStartPos;

		m_Teleport_EndPos = _TargetEndTF.position;
		m_Teleport_EndTF = _TargetEndTF;

		StartCoroutine( "TeleportLoop" );	
	}

	// 텔레포트 애니메이션 루틴
	IEnumerator TeleportLoop()
	{
		// The collider and physics are turned off for the whole teleport, so the marble can't
		// retrigger either portal or fall while it is animating.
		GetComponent<CircleCollider2D>().enabled = false;  // 콜라이더 비활성화
		m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;  // 중력, 이동 잠시 정지
		m_Rigidbody2D.simulated = false;  // 중력, 이동 잠시 정지

		/// Phase 1 - 점점 사라짐
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );
			
			// Each tick closes 7% of the remaining gap to the entry portal, so the marble eases in
			// rather than moving at a constant speed.
			Vector3 _MovePos = m_Transform.localPosition - m_Teleport_StartPos;
			m_Transform.localPosition -= new Vector3( _MovePos.x * m_Goal_Move_Speed, _MovePos.y * m_Goal_Move_Speed, 0.0f );

			// 비율
			m_Transform.localScale -= new Vector3( Vector3.one.x * m_Goal_Move_Speed, Vector3.one.y * m_Goal_Move_Speed, 0.0f );

			// Scale must go below zero before the loop stops, and it is then clamped back to zero.
			// Z stays 1 so the transform never has a zero z scale.
			if( m_Transform.localScale.x < 0.0f ) // 완전 사라짐
			{
				m_Transform.localScale = new Vector3( 0.0f, 0.0f, 1.0f );
				break;
			}
		}

		// The world position is captured after shrinking, so phase 2 lerps from where the marble
		// actually vanished.
		Vector3 _ModelPos = m_Transform.position;
		float _distance = 0.0f;
		float _distanceSpeed = 0.03f;
		/// Phase 2 - 텔레포트 도착지점으로 이동
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );

			// 이동
			_distance += _distanceSpeed;
			// Distance grows by 0.03 per tick and is clamped at 1, so the move takes 34 ticks and
			// the lerp never overshoots.
			if( _distance > 1.0f ) _distance = 1.0f;

			// 이동 좌표 설정
			m_Transform.position = Vector3.Lerp( _ModelPos, m_Teleport_EndPos, _distance );
			// The original z is kept so the move stays in the marble's draw plane.
			m_Transform.position = new Vector3( m_Transform.position.x, m_Transform.position.y, _ModelPos.z );

			if( _distance >= 1.0f) break;

		}
		m_Transform.position = m_Teleport_EndPos;
		m_Transform.position = new Vector3( m_Transform.position.x, m_Transform.position.y, _ModelPos.z );
		// The exit portal must have a Static_Object_Teleport component, because its shrink starts
		// here once the marble arrives.
		m_Teleport_EndTF.GetComponent<Static_Object_Teleport>().Set_Close_TeleportLoop();	// 다녀온 텔레포트 이펙트 작동

		/// Phase 3 - 점점 풀사이즈로
		while( true )
		{
			yield return new WaitForSeconds( 0.01f );

			// 비율
			m_Transform.localScale += new Vector3( Vector3.one.x * ( m_Goal_Scale_Speed * 2.5f ), Vector3.one.y * ( m_Goal_Scale_Speed * 2.5f ), 0.0f );

			// Growth stops at this full size and is clamped to it. Physics and the collider come
			// back only after this.
			if( m_Transform.localScale.x >= 1.357547f ) // 풀사이즈 도달
			{
				m_Transform.localScale = new Vector3( 1.357547f, 1.357547f, 1.0f );
				break;
			}
		}

		GetComponent<CircleCollider2D>().enabled = true;  // 콜라이더 활성화
		m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;  // 중력, 이동 다시 시작
		m_Rigidbody2D.simulated = true;  // 중력, 이동 다시 시작
	}

	// 중력 정지 설정
	public void GravityStop( bool _isOn )
	{
		if( _isOn == true )
		{
			m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;  // 중력, 이동 잠시 정지
			m_Rigidbody2D.simulated = false;  // 중력, 이동 잠시 정지
		}
		else
		{
			m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;  // 중력, 이동 다시 시작
			m_Rigidbody2D.simulated = true;  // 중력, 이동 다시 시작
		}
	}
	#endregion


	#region collider func

	// 트리거 처리
	void OnTriggerEnter2D( Collider2D _target )
	{
		if (Common.Shared.m_isPlay == true) 
		{
			// These matches are by object name, so renaming these objects would silence their
			// collision sounds.
			if( _target.name.Equals( "Normal" ) || _target.name.Equals( "TriggerCollider" ) || _target.name.Equals( "Pipe" ) || _target.name.Equals( "Button" ) ) 
			{
				SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_InGame_Collision);
			}
			else if( _target.name.Equals( "SpeedArea" ) )
			{
				SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_SpeedArea);
			}
		}
	}
		

	// 충돌 처리
	void OnCollisionEnter2D( Collision2D _target )
	{
		string _TargetName = _target.gameObject.name;

		if (Common.Shared.m_isPlay == true) 
		{
			if (_TargetName.Equals ("EdgeCollider") || _TargetName.Equals ("Pipe") || 
				_TargetName.Equals ("Collider") || _TargetName.Equals ("L_Curve") ) {
				SoundManager.GetInstance ().Play_SE (COMMON.eSE.eSE_InGame_Collision);
			}	
		}
	}
	#endregion
}
