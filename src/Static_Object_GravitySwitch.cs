/*
 * Flips world gravity vertically when something enters its armed trigger during play, and undoes
 * the flip on Reset. On arms the box trigger and hides m_Collider. A hit flips Physics2D.gravity,
 * mirrors the Die_Line object, places the particle effect, turns the stars, plays a sound and
 * starts EffectEnd, which pauses gravity on the player and the marbles for one second. m_Gravity
 * holds the gravity captured at Start for Reset to restore. m_isGravityEffect marks the period
 * while the effect runs.
 */
using UnityEngine;
using System.Collections;

public class Static_Object_GravitySwitch : MonoBehaviour {

    // 플레이 시에 안되던 Trigger됨, loop - 그래서 방지하기 위함.
    public GameObject m_Collider;
    private Vector2 m_Gravity = Vector2.zero;

    public ParticleSystem m_GravityEffect;
    private Transform m_DieLine;
    private Vector3 m_DieLinePos = Vector3.zero;

    private BoxCollider2D m_BoxCollider2D;
    
    void OnDestroy() {
        StopAllCoroutines();
        m_Collider = null;
        m_GravityEffect = null;
        m_DieLine = null;
        m_BoxCollider2D = null;
    }

    void Start() {
        m_Gravity = Physics2D.gravity;

        // The scene needs an object named Die_Line. Its starting local position is what Reset
        // restores.
        m_DieLine = GameObject.Find("Die_Line").transform;
        m_DieLinePos = m_DieLine.localPosition;

        m_BoxCollider2D = GetComponent<BoxCollider2D>();
    }

    void OnTriggerEnter2D( Collider2D _target) {
        // The box collider is disabled right after the first hit, so there is one flip per play.
        if( m_BoxCollider2D.enabled) {
            // 자식 개체 되어있어서 원천 부모에서는 아래 값을 초기화 시키지 않음. 주의
            transform.localPosition = new Vector3( 0f, 0.058f, 0.1f);
            // Only the sign of y flips, and x comes from the saved start gravity. For example, (0,
            // -9.81) becomes (0, 9.81).
            Physics2D.gravity = new Vector2( m_Gravity.x, -Physics2D.gravity.y);

            m_BoxCollider2D.enabled = false;

            // Die_Line을 반대편으로 뒤집음
            m_DieLine.localPosition = new Vector3(m_DieLinePos.x, -m_DieLine.localPosition.y, m_DieLinePos.z);

            // 파티클
            m_GravityEffect.gameObject.SetActive(true);
			// With gravity pointing up, the effect sits at y -3 with particle gravity -3, so
			// particles rise. With gravity down, it sits at y 3 with +3, so particles fall. The
			// rotation multiplier of π turns particles half a turn in the first case.
			if( Physics2D.gravity.y > 0) {
				m_GravityEffect.transform.position = new Vector3(Camera.main.transform.position.x, -3f, m_GravityEffect.transform.position.z);
				m_GravityEffect.transform.eulerAngles = new Vector3( -90, 0, 0);
				ParticleSystem.MainModule mainSetting = m_GravityEffect.main;
				mainSetting.startRotationMultiplier = Mathf.PI;
				mainSetting.gravityModifier = -3f;

			} else {
				m_GravityEffect.transform.position = new Vector3(Camera.main.transform.position.x, 3f, m_GravityEffect.transform.position.z);
				m_GravityEffect.transform.eulerAngles = new Vector3( -90, 0, 0);
				ParticleSystem.MainModule mainSetting = m_GravityEffect.main;
				mainSetting.startRotationMultiplier = 0f;
				mainSetting.gravityModifier = 3f;
			}

            GameObject[] starList = GameObject.FindGameObjectsWithTag("Tag_Star");
            for (int i = 0; i < starList.Length; i++) {
                starList[i].GetComponent<Object_Star>().GravityRotation();
            }
            
            COMMON.Common.Shared.m_isGravityEffect = true;
            SoundManager.GetInstance().Play_SE( COMMON.eSE.eSE_Gravity);

            // Started by name so that Reset can stop it with StopCoroutine("EffectEnd").
            StartCoroutine("EffectEnd");
        }
    }

    IEnumerator EffectEnd() {
        // After 0.05 s the player and every Tag_Marble object are paused. After a further 1 s the
        // same captured set is released and the flag is cleared.
        yield return new WaitForSeconds(0.05f);

        Model_Marble _playerMarble = GameObject.FindWithTag("Player").GetComponent<Model_Marble>();
        _playerMarble.GravityStop(true);
        GameObject[] marbleList = GameObject.FindGameObjectsWithTag("Tag_Marble");
        for ( int i = 0; i < marbleList.Length; i++) {
            marbleList[i].GetComponent<Static_Object_Marble>().GravityStop(true);
        }

        yield return new WaitForSeconds(1f);

        _playerMarble.GravityStop( false);
        for ( int i = 0; i < marbleList.Length; i++) {
            marbleList[i].GetComponent<Static_Object_Marble>().GravityStop(false);
        }

        COMMON.Common.Shared.m_isGravityEffect = false;
    }

    public void Reset() {
        // Restores the start gravity, the Die_Line position and the switch pose, disarms the
        // trigger, shows m_Collider again, hides the effect and releases the player's gravity
        // pause.
        COMMON.Common.Shared.m_isGravityEffect = false;
        StopCoroutine("EffectEnd");

        transform.localPosition = new Vector3(0f, 0.179f, 0.1f);
        m_BoxCollider2D.enabled = false;
        m_Collider.SetActive(true);
        Physics2D.gravity = m_Gravity;
        m_DieLine.localPosition = m_DieLinePos;
        m_GravityEffect.gameObject.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Model_Marble>().GravityStop(false);
    }

    public void On() {
        m_BoxCollider2D.enabled = true;
        m_Collider.SetActive( false);
    }
}
