using UnityEngine;

/// <summary>
/// Singleton that survives scene loads and answers Android's back key for the current scene.
/// </summary>
public class AndroidButton_Manager : MonoBehaviour {

    private COMMON.eSceneType m_SceneState;

    // 싱글톤 인스턴스
    private static AndroidButton_Manager instance;
    public static AndroidButton_Manager GetInstance() {
        if( !instance) {
            instance = FindObjectOfType( typeof( AndroidButton_Manager)) as AndroidButton_Manager;

            if( !instance) {
                return null;
            }
        }
        return instance;
    }

    void OnDestroy() {
        instance = null;
    }

    void Awake() {
        DontDestroyOnLoad( gameObject);
        instance = this;
    }

    public void SetSceneState( COMMON.eSceneType _sceneType) {
        m_SceneState = _sceneType;
    }

    void Update() {
        // Android's back key arrives as Escape.
        if( Input.GetKeyDown( KeyCode.Escape)) {
            switch( m_SceneState) {
            case COMMON.eSceneType.eStageSelect:
                UI_SceneChange.Shared.Set_SceneChange( COMMON.eSceneType.eTitle);
                break;
            }
        }
    }
}
