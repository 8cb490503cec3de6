/*
 * Holds the scene's placed objects and candies, reachable through Shared once Awake has run. It
 * passes a play/stop change or a candy reset to each listed entry in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class Static_ObjectList_Manager : MonoBehaviour {

    // 싱글톤
    private static Static_ObjectList_Manager m_Instance = null; // 처음엔 null로 셋팅
    public static Static_ObjectList_Manager Shared { // 외부에서 인스턴스의 주소를 얻기 위한 함수
        get { return m_Instance; } }

    public List<Object_Star> m_CandyList = new List<Object_Star>();
    public List<Static_Object> m_StaticObjectList = new List<Static_Object>();

    void OnDestroy() {
        m_CandyList.Clear();
        m_CandyList = null;
        m_StaticObjectList.Clear();
        m_StaticObjectList = null;

        // Shared returns null after this object is destroyed, for example when its scene unloads.
        m_Instance = null;
    }

    void Awake() {
        m_Instance = this;
    }

    public void Set_Play_StaticObject( bool _isPlay) {
        for (int i = 0; i < m_StaticObjectList.Count; i++) {
            m_StaticObjectList[i].Set_Play_Rigidbody( _isPlay);
        }
    }

    public void CandyReset() {
        for (int i = 0; i < m_CandyList.Count; i++) {
            m_CandyList[i].Reset();
        }
    }
}
