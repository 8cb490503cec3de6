/*
 * Switches one placed object between its stopped, editable state and its playing, simulated state.
 * Static_ObjectList_Manager calls Set_Play_Rigidbody on each object. Gimmick objects are
 * recognised by tag and handed to their own component. Plain objects have their listed rigidbodies
 * switched between Dynamic and Kinematic, and on stop their motion is cleared and their root is
 * returned to its local origin. Both lists are filled in the inspector, and element 0 has a
 * special role in several branches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Static_Object : MonoBehaviour {
    // 해당 Object의 하위 파트의 Rigidbody와 boxCollider를 가지며, 플레이/정지 시에 type을 바꿈
    public List<Rigidbody2D> m_Rigidbody2DList = new List<Rigidbody2D>();
    public List<BoxCollider2D> m_Collider2DList = new List<BoxCollider2D>();

    void OnDestroy() {
        m_Rigidbody2DList.Clear();
        m_Rigidbody2DList = null;
        m_Collider2DList.Clear();
        m_Collider2DList = null;
    }

    // _isPlay: Play true, Stop false
    public void Set_Play_Rigidbody( bool _isPlay) {
        // The tag checks run first and each of these branches returns, so the rigidbody switching
        // below never runs for speed areas, circles, pianos, teleports, gravity switches, sliders
        // or spinners.
        if (gameObject.CompareTag( "Tag_SpeedArea")) {
            if (_isPlay) {// Play
                // Speed-area colliders are off during play and on again when stopped.
                for (int i = 0; i < m_Collider2DList.Count; i++) {
                    m_Collider2DList[i].enabled = false;
                }
            } else {// stop
                for (int i = 0; i < m_Collider2DList.Count; i++) {
                    m_Collider2DList[i].enabled = true;
                }
            }
            return;
        } else if (gameObject.CompareTag( "Tag_Circle")) {
            Static_Object_Circle circle = GetComponent<Static_Object_Circle>();

            circle.Play_Set_Collider(_isPlay);

            return;
        } else if (gameObject.CompareTag( "Tag_Piano")) {
            // Pianos and teleports react only on stop, by resetting. The teleport component is
            // fetched from the first rigidbody's object, so that list needs at least one entry.
            if (!_isPlay) {
                GetComponent<Static_Object_Piano>().Reset();
            }
            return;
        } else if (gameObject.CompareTag( "Tag_Teleport")) {
            if (!_isPlay) {
                m_Rigidbody2DList[0].
                    GetComponent<Static_Object_Teleport>().Reset();
            }
            return;
        } else if (gameObject.CompareTag( "Tag_GravitySwitch")) {
            if (_isPlay) {  // play
                // The gravity switch component sits on the first collider's object. Play arms it
                // with On, and stop restores it with Reset.
                m_Collider2DList[0].GetComponent<Static_Object_GravitySwitch>().On();
            } else {
                m_Collider2DList[0].GetComponent<Static_Object_GravitySwitch>().Reset();
            }
            return;
        } else if (gameObject.CompareTag( "Tag_SliderNormal")) {
            GetComponent<Static_SliderNormal>().Set_Show_SliderAreaCollider( _isPlay);
            return;
        } else if (gameObject.CompareTag("Tag_SpinNormal")) {
            GetComponent<Static_SpinNormal>().Set_Show_SpinNormalCollider(_isPlay);
            return;
        }

        if( _isPlay) {  // Play: 동적인 type 변경
            for( int i = 0; i < m_Rigidbody2DList.Count; i++) {
                // Stop(Kinematic type) --> Play(Dynamic type)
                m_Rigidbody2DList[i].bodyType = RigidbodyType2D.Dynamic;
                m_Rigidbody2DList[i].simulated = true;
            }
            // 기믹 ..
            if ( gameObject.CompareTag( "Tag_Switch")) {
                // A switch object also turns on its linked switch as play begins.
                GetComponent<Static_Object_Switch_Object>().m_Static_Object_Switch.On();
            }
        }else {  // Stop: Kinematic type 변경, 값 리셋..
            for ( int i = 0; i < m_Rigidbody2DList.Count; i++) {
                // Play(Dynamic type) --> Stop(Kinematic type)
                m_Rigidbody2DList[i].bodyType = RigidbodyType2D.Kinematic;
                m_Rigidbody2DList[i].simulated = true;

                // 값 리셋
                m_Rigidbody2DList[i].velocity = Vector2.zero;
                m_Rigidbody2DList[i].angularVelocity = 0f;
	        }

            // 기믹 ..
            if (gameObject.CompareTag( "Tag_Domino")) {
                GetComponent<Static_Object_Domino>().Reset();

            } else if (gameObject.CompareTag( "Tag_Marble")) {
                GetComponent<Static_Object_Marble>().Reset();

            } else if (gameObject.CompareTag( "Tag_L_90_Left")) {
                GetComponent<Static_Object_L_90_Left>().Reset();

            } else if ( m_Rigidbody2DList.Count > 0) {
                // Rigidbody2DList[0]가 강체의 최상단 개체임(중심이 되는 Root 개체)
                m_Rigidbody2DList[0].transform.localPosition = Vector3.zero;
                m_Rigidbody2DList[0].transform.localEulerAngles = Vector3.zero;

                // Switch Object의 경우 OnSwith를 False로 해줘야함
	            if( gameObject.CompareTag( "Tag_Switch")) {
                    // Switch objects also clear their on flag and reset the linked switch.
                    GetComponent<Static_Object_Switch_Object>().Set_OnSwitch( false);
                    GetComponent<Static_Object_Switch_Object>().m_Static_Object_Switch.Reset();
                }
            }
        }
    }
}
