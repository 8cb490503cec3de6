using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves between scenes and records the scene type for the next scene's scripts.
/// </summary>
public class UI_SceneChange : MonoBehaviour {

    // 싱글톤
    private static UI_SceneChange m_Instance = null;
    public static UI_SceneChange Shared {
        get { return m_Instance; } }

    void OnDestroy() {
        m_Instance = null;
    }

    void Awake() {
        DontDestroyOnLoad( gameObject);
        m_Instance = this;
    }

    public void Set_SceneChange( COMMON.eSceneType _sceneType) {
        COMMON.Common.Shared.m_CurSceneType = _sceneType;

        // The scene is named by the type without its 'e', e.g. eMissionSelect loads "MissionSelect".
        SceneManager.LoadScene( _sceneType.ToString().Substring( 1));
    }
}
