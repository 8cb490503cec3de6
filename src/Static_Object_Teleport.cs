/*
 * A teleport pad that sends a tagged object to a linked pad and then shrinks away. When a Player
 * or Tag_Marble collider enters, it calls that object's Teleport with its own position and the
 * linked pad, disables the colliders of both pads, and starts its shrink coroutine. The coroutine
 * ends by deactivating the pad's parent. Reset undoes all of this.
 */
using System.Collections;
using UnityEngine;

public class Static_Object_Teleport : MonoBehaviour {

	#region field

	public Transform m_Shadow_Transform;

	public Transform m_Target_Teleport;  // 텔레포트 연결 대상

	bool m_isTeleport;
	/// <summary>
	/// Filled in Start with all CircleCollider2D components on this object, and Set_Collider
	/// switches them together.
	/// </summary>
	CircleCollider2D[] m_ColliderList;

	Transform m_Transform;

	float m_Scale_Speed = 0.1f;  // 텔레포트 작아지는 속도

	#endregion

	#region Del Func
	void OnDestroy()
	{
		StopAllCoroutines();

		m_Shadow_Transform = null;

		m_Target_Teleport = null;

		m_ColliderList = null;

		m_Transform = null;
	}
	#endregion

	#region unity func

	void Start()
	{
		m_Transform = transform;
		m_ColliderList = GetComponents<CircleCollider2D>();
	}

	#endregion

	#region collider func

	void OnTriggerEnter2D( Collider2D _target )
	{
		// 텔레포트가 진행중일 때에는 통과할 수 없음
		if (m_isTeleport == false) 
		{
			if (_target.CompareTag ("Player")) 
			{
				_target.GetComponent<Model_Marble> ().Teleport (transform.position, m_Target_Teleport);

				Set_Collider (false);

				Set_Close_TeleportLoop ();

				// 텔레포트 도착지점 설정
				m_Target_Teleport.GetComponent<Static_Object_Teleport> ().Set_Collider (false);
			} 
			else if (_target.CompareTag ("Tag_Marble")) 
			{
				_target.GetComponent<Static_Object_Marble> ().Teleport (transform.position, m_Target_Teleport);

				Set_Collider (false);

				// For a Static_Object_Marble, the destination pad's own shrink is started by the
				// marble once it arrives there.
				Set_Close_TeleportLoop ();

				// 텔레포트 도착지점 설정
				m_Target_Teleport.GetComponent<Static_Object_Teleport> ().Set_Collider (false);
			}
		}
	}

	#endregion

	#region 사용자 정의 함수
	public void Set_Close_TeleportLoop()
	{
		StartCoroutine ("TeleportLoop");
	}

	// 콜라이더 설정
	public void Set_Collider( bool _isEnable )
	{
		for (int i = 0; i < m_ColliderList.Length; ++i) 
		{
			m_ColliderList [i].enabled = _isEnable;
		}
	}

	// 텔레포트 축소 (텔레포트 소멸)
	IEnumerator TeleportLoop()
	{
		yield return new WaitForSeconds (0.5f);

		while (true) 
		{
			yield return new WaitForSeconds (0.01f);
			// After the half-second wait, the scale drops by 0.03 per step, so from Reset's 0.8 it
			// goes below zero on step 27.
			m_Transform.localScale -= Vector3.one * 0.03f;

			if( m_Shadow_Transform != null )
			{
				Vector3 _ShadowPos = m_Transform.localPosition;
				m_Shadow_Transform.localPosition = new Vector3 (_ShadowPos.x - 0.02f, _ShadowPos.y - 0.04f, _ShadowPos.z + 0.04f);
				m_Shadow_Transform.localScale = m_Transform.localScale;	
			}

			if( m_Transform.localScale.x < 0.0f )
			{
				m_Transform.localScale = Vector3.zero;

				if( m_Shadow_Transform != null )
					m_Shadow_Transform.localScale = m_Transform.localScale;

				// This hides the whole pad until Reset reactivates the parent.
				m_Transform.parent.gameObject.SetActive (false);
				break;
			}
		}
	}

	// 초기화
	public void Reset()
	{
		StopCoroutine ("TeleportLoop");

		m_Transform.parent.gameObject.SetActive (true);

		Set_Collider (true);

		m_Transform.localScale = new Vector3 (0.8f, 0.8f, 1.0f);

		if( m_Shadow_Transform != null )
			m_Shadow_Transform.localScale = m_Transform.localScale;
	}

	public void On()
	{
	}
	#endregion
}
