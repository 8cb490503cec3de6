/*
 * Registers the stage select scene with AndroidButton_Manager on start, and offers Back to the
 * title scene and Play to the mission select scene.
 */
using UnityEngine;

public class StageSelect_Manager : MonoBehaviour {

	void Start () {
        AndroidButton_Manager.GetInstance().SetSceneState( COMMON.eSceneType.eStageSelect);
	}

    public void Back() {
        UI_SceneChange.Shared.Set_SceneChange( COMMON.eSceneType.eTitle);
    }

    public void Play() {
        UI_SceneChange.Shared.Set_SceneChange( COMMON.eSceneType.eMissionSelect);
    }

}
