/*
 * Returns piano keys to their idle state: each sprite turns white and the particle at the same
 * index is hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class Static_Object_Piano : MonoBehaviour {

	#region field

	public List<SpriteRenderer> m_PianoList = new List<SpriteRenderer>();
	public List<GameObject> m_PianoParticleList = new List<GameObject>();

	#endregion

	#region Del Func
	void OnDestroy()
	{
		m_PianoList.Clear();
		m_PianoList = null;

		m_PianoParticleList.Clear();
		m_PianoParticleList = null;
	}
	#endregion

	#region 사용자 정의 함수

	// 초기화
	public void Reset()
	{
		for (int i = 0; i < m_PianoList.Count; ++ i) 
		{
			m_PianoList [i].color = Color.white;
			// The particle list must hold at least as many entries as the sprite list, since both
			// are read with the same index.
			m_PianoParticleList [i].SetActive (false);
		}
	}
	#endregion
}
