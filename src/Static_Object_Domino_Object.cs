/*
 * Requests the collision sound effect whenever any collider enters its trigger.
 */
using UnityEngine;

public class Static_Object_Domino_Object : MonoBehaviour {

    void OnTriggerEnter2D( Collider2D _target) {
        SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_InGame_Collision);
    }

}
