/*
 * A piano key that reacts when a Player or Tag_Marble collider enters: it tints its sprite with
 * m_Color, shows its particle and plays a sound effect chosen by its own object name.
 */
using UnityEngine;
using COMMON;

public class Static_Piano_Button : MonoBehaviour {

	#region field

	public Color m_Color;
	public GameObject m_Particle;

	SpriteRenderer m_SpriteRenderer;

	#endregion

	#region Del Func
	void OnDestroy()
	{
		m_Particle = null;
		m_SpriteRenderer = null;
	}
	#endregion

	#region unity func

	void Start()
	{
		m_SpriteRenderer = GetComponent<SpriteRenderer>();
	}

	#endregion

	#region collider func

	void OnTriggerEnter2D( Collider2D _target )
	{
		// Repeated entries apply the same color again and replay the sound.
		if( _target.CompareTag( "Player" ) || _target.CompareTag( "Tag_Marble" ) )
		{
			m_SpriteRenderer.color = m_Color;

			m_Particle.SetActive( true );

			// The sound is chosen from the GameObject's name, Piano_1 to Piano_8, and any other
			// name colors the key and shows the particle but plays nothing.
			if( name.Equals( "Piano_1" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_1);
			}
			else if( name.Equals( "Piano_2" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_2);
			}
			else if( name.Equals( "Piano_3" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_3);
			}
			else if( name.Equals( "Piano_4" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_4);
			}
			else if( name.Equals( "Piano_5" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_5);
			}
			else if( name.Equals( "Piano_6" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_6);
			}
			else if( name.Equals( "Piano_7" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_7);
			}
			else if( name.Equals( "Piano_8" ) ) {
				SoundManager.GetInstance().Play_SE( eSE.eSE_Piano_8);
			}
		}
	}
	#endregion
}
