/*
 * Plays background music on one AudioSource and short effects on a rotating pool of AudioSources,
 * and switches the music and effect mixer groups fully on or off. Start reads the saved on/off
 * switches through DataManager, treating missing ones as on, applies them to the mixer and
 * requests the circle effect. The on/off state lives in the mixer's exposed volume parameters:
 * BGM_Active and Effect_Active write 0 dB or -80 dB and save the flag, and IsBGM and IsEffect read
 * it back. Play_SE hands each effect to the next idle pool source, and Reset_Sound stops the whole
 * pool.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
    
    // BGM
    public AudioMixer m_Mixer;                      // 오디오 정보를 담고있는 실제 파일
    public AudioMixerGroup m_BGMGroup;              // BGM의 그룹
    public AudioMixerGroup m_EffectGroup;           // Effect사운드의 그룹

    public AudioClip m_MainMenuBGM;
    public AudioClip m_InGameBGM;

    public AudioSource m_BGM_AudioSource;

	// SE
	public List<AudioClip> m_SE_AudioClipList = new List<AudioClip>();
	public List<AudioSource> m_SE_AudioSourceList = new List<AudioSource>();
	private int m_SE_AudioSourceIndex;

    // Save
    private DataManager m_DataManager;

    // 싱글톤 인스턴스
    private static SoundManager instance;
    /// <summary>
    /// Returns the cached instance, otherwise searches the scene with FindObjectOfType and caches
    /// the result; returns null when no SoundManager exists.
    /// </summary>
    public static SoundManager GetInstance() {
        if( !instance) {
            instance = FindObjectOfType( typeof( SoundManager)) as SoundManager;

			if( !instance) {
				return null;
            }
        }
        return instance;
    }

    /// <summary>
    /// Clearing the static instance makes the next GetInstance call search the scene again instead
    /// of returning a destroyed object.
    /// </summary>
    void OnDestroy() {
        m_Mixer = null;
        m_BGMGroup = null;
        m_EffectGroup = null;

        m_MainMenuBGM = null;
        m_InGameBGM = null;

        m_BGM_AudioSource = null;

        m_SE_AudioClipList.Clear();
		m_SE_AudioClipList = null;
        m_SE_AudioSourceList.Clear();
		m_SE_AudioSourceList = null;

        m_DataManager = null;

        instance = null;
    }

    /// <summary>
    /// Registers itself and applies the saved switches; DataManager.Shared must already be usable
    /// here.
    /// </summary>
    void Start () {
        // The object and its audio sources survive scene changes; instance is only assigned here,
        // so GetInstance calls made before Start fall back to the scene search.
        DontDestroyOnLoad( gameObject);
        instance = this;

        // Save
        m_DataManager = DataManager.Shared;

        // Load_Data gives null for a key never saved, and null counts as on, so a first run has
        // both sounds enabled. Saved values come from bool.ToString ("True"/"False"), which
        // bool.Parse reads back.
        string isOnBGM = m_DataManager.Load_Data( "BGM_Sound");
        if(isOnBGM == null) {
            isOnBGM = bool.TrueString;
        }
        BGM_Active( bool.Parse( isOnBGM));
        string isOnEffect = m_DataManager.Load_Data( "Effect_Sound");
        if(isOnEffect == null) {
            isOnEffect = bool.TrueString;
        }
        Effect_Active( bool.Parse( isOnEffect));

        // If a pool source is already playing the circle clip, Play_SE returns early, so this does
        // not stack a second loop.
        Play_SE( COMMON.eSE.eSE_Circle);
    }

    public void BGM_Active( bool trigger) {
        // 0 dB leaves the group at its normal level and -80 dB silences it. The name must match a
        // parameter exposed on m_Mixer.
        m_Mixer.SetFloat( "BGM_Volume", ( trigger) ? 0f : -80f);
        m_DataManager.Save_Data( "BGM_Sound", trigger.ToString());
    }
    public void Effect_Active( bool trigger) {
        m_Mixer.SetFloat( "Effect_Volume", ( trigger) ? 0f : -80f);
        m_DataManager.Save_Data( "Effect_Sound", trigger.ToString());
    }

    public bool IsBGM() {
        float value;
        m_Mixer.GetFloat( "BGM_Volume", out value);
        // Reports on only for exactly 0, which is one of the only two values BGM_Active writes.
        return value == 0f;
    }
    public bool IsEffect() {
        float value;
        m_Mixer.GetFloat( "Effect_Volume", out value);
        return value == 0f;
    }

    /// <summary>
    /// Assigning the clip and calling Play restarts the music from its beginning, even if the same
    /// clip was already playing.
    /// </summary>
    public void Play_MainMenu_BGM() {
        m_BGM_AudioSource.clip = m_MainMenuBGM;
        m_BGM_AudioSource.Play();
    }

    public void Play_InGame_BGM() {
        m_BGM_AudioSource.clip = m_InGameBGM;
        m_BGM_AudioSource.Play();
    }

    /// <summary>
    /// The enum value is used directly as an index into m_SE_AudioClipList, so the clip list must
    /// follow enum order. For eSE_Circle the whole pool is scanned first, and the call returns if
    /// any source is already playing that clip, so only one circle loop plays at a time.
    /// </summary>
    public void Play_SE( COMMON.eSE _SE) {
		// 먼저 해당 AudioClip을 가지고 있는  AudioSource 확인
		switch( _SE) {
		case COMMON.eSE.eSE_Circle:
			for( int i = 0; i < m_SE_AudioSourceList.Count; i++) {
                if( m_SE_AudioSourceList[i].clip == m_SE_AudioClipList[(int)_SE] &&
                    m_SE_AudioSourceList[i].isPlaying) {
                    return;
                }
			}
            break;
		}

        // The cursor advances before use and wraps to 0. For example, with 4 sources and the
        // cursor at 3, the next source is 0. The cursor starts at 0, so the first effect goes to
        // source 1 when the pool has more than one source.
        m_SE_AudioSourceIndex++;
        if( m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) {
            m_SE_AudioSourceIndex = 0;
        }

        AudioSource localSource = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
        if( !localSource.isPlaying) {
            localSource.clip = m_SE_AudioClipList[(int)_SE];
            localSource.Play();

            // Loop and volume are set after Play. The collision and piano cases leave loop
            // untouched, so they keep whatever loop flag the source last had; only the default
            // case sets loop to false.
            switch( _SE) {
            case COMMON.eSE.eSE_Circle:
                localSource.loop = true;
                localSource.volume = 0.5f;
                break;
            case COMMON.eSE.eSE_InGame_Collision:
                localSource.volume = 1f;
                break;
            case COMMON.eSE.eSE_Piano_1:
            case COMMON.eSE.eSE_Piano_2:
            case COMMON.eSE.eSE_Piano_3:
            case COMMON.eSE.eSE_Piano_4:
            case COMMON.eSE.eSE_Piano_5:
            case COMMON.eSE.eSE_Piano_6:
            case COMMON.eSE.eSE_Piano_7:
            case COMMON.eSE.eSE_Piano_8:
                localSource.volume = 0.5f;
                break;
            default:
                localSource.loop = false;
                localSource.volume = 1f;
                break;
            }
        }else {
            // If the next source is busy, the loop keeps stepping forward until it finds an idle
            // one. It stops when it returns to the starting index, which drops the effect when
            // every source is busy. For example, with 3 sources all busy and a start of 1, it
            // checks 2, then 0, then 1, and stops.
            int _startIndex = m_SE_AudioSourceIndex;
            while( true) {
                m_SE_AudioSourceIndex++;
                if( m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1) {
                    m_SE_AudioSourceIndex = 0;
                }

                localSource = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
                if (!localSource.isPlaying) {   // Playing상태가 아니면
                    localSource.clip = m_SE_AudioClipList[(int)_SE];
                    localSource.Play();

                    switch( _SE) {
                    case COMMON.eSE.eSE_Circle:
                        localSource.loop = true;
                        localSource.volume = 0.5f;
                        break;
                    case COMMON.eSE.eSE_InGame_Collision:
                        localSource.volume = 1f;
                        break;
                    case COMMON.eSE.eSE_Piano_1:
                    case COMMON.eSE.eSE_Piano_2:
                    case COMMON.eSE.eSE_Piano_3:
                    case COMMON.eSE.eSE_Piano_4:
                    case COMMON.eSE.eSE_Piano_5:
                    case COMMON.eSE.eSE_Piano_6:
                    case COMMON.eSE.eSE_Piano_7:
                    case COMMON.eSE.eSE_Piano_8:
                        localSource.volume = 0.5f;
                        break;
                    default:
                        localSource.loop = false;
                        localSource.volume = 1f;
                        break;
                    }
                    break;
                }else if(m_SE_AudioSourceIndex == _startIndex) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only the effect pool is stopped, not the music source. Setting loop back to false keeps a
    /// former circle source from looping later collision or piano effects, which do not set loop
    /// themselves.
    /// </summary>
    public void Reset_Sound() {
        for(int i = 0; i < m_SE_AudioSourceList.Count; i++) {
            AudioSource localSource = m_SE_AudioSourceList[i];
            localSource.Stop();
            localSource.loop = false;
            localSource.volume = 1f;
        }
    }
}
