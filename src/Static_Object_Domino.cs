/*
 * Records each domino piece's local position and rotation in Start and restores them in Reset, so
 * pieces moved during play return to their placed pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class Static_Object_Domino : MonoBehaviour {

    // Reset 값을 위함
    public List<Transform> m_DominoList = new List<Transform>();
    private List<Vector3> m_InitPosList = new List<Vector3>();
    private List<Vector3> m_InitAngleList = new List<Vector3>();

    void OnDestroy() {
        m_DominoList.Clear();
        m_DominoList = null;
        m_InitPosList.Clear();
        m_InitPosList = null;
        m_InitAngleList.Clear();
        m_InitAngleList = null;
    }

    void Start () {
	    for(int i = 0; i < m_DominoList.Count; i++) {
            m_InitPosList .Add( m_DominoList[i].localPosition);
            m_InitAngleList.Add( m_DominoList[i].localEulerAngles);
        }
    }

    public void Reset() {
        for( int i = 0; i < m_DominoList.Count; i++) {
            // Entry i of each snapshot list belongs to m_DominoList[i].
            m_DominoList[i].localPosition = m_InitPosList[i];
            m_DominoList[i].localEulerAngles = m_InitAngleList[i];
        }
    }
}
