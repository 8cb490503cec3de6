using UnityEngine;

/// <summary>
/// A star on the board: the player collects it by touching it, and it turns with gravity.
/// </summary>
public class Object_Star : MonoBehaviour {

    void OnTriggerEnter2D( Collider2D _target) {
        if( _target.CompareTag( "Player")) {
            gameObject.SetActive( false);
        }
    }

    // Upside down while gravity points up, upright otherwise.
    public void GravityRotation() {
        transform.localEulerAngles = ( Physics2D.gravity.y > 0) ? new Vector3( 0f, 0f, 180f) : Vector3.zero;
    }

    public void Reset() {
        gameObject.SetActive( true);
        transform.localEulerAngles = Vector3.zero;
    }
}
