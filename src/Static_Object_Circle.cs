/*
 * Turns the circle's collider off during play and on while stopped, and requests the circle sound
 * effect whenever the collider is on, including at Start.
 */
using UnityEngine;

public class Static_Object_Circle : MonoBehaviour {

    public CircleCollider2D m_CircleCollider2D;

    void OnDestroy() {
        m_CircleCollider2D = null;
    }

    void Start() {
        if (m_CircleCollider2D.enabled) {
            SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Circle);
        }
    }

    public void Play_Set_Collider( bool _isPlay) {
        m_CircleCollider2D.enabled = !_isPlay;
        if( m_CircleCollider2D.enabled) {
            SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Circle);
        }
    }
}
