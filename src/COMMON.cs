namespace COMMON {

    // Scenes the game moves between; UI_SceneChange loads each by its name without the 'e'.
    public enum eSceneType {
        eTitle,
        eStageSelect,
        eMissionSelect,
    }

    // Sound effects, in the order of SoundManager.m_SE_AudioClipList.
    public enum eSE {
        eSE_Circle,
        eSE_InGame_Collision,
        eSE_SpeedArea,
        eSE_Gravity,
        eSE_Piano_1,
        eSE_Piano_2,
        eSE_Piano_3,
        eSE_Piano_4,
        eSE_Piano_5,
        eSE_Piano_6,
        eSE_Piano_7,
        eSE_Piano_8,
    }

    /// <summary>
    /// Game-wide state that the scenes hand to each other: the current scene, the chosen stage and
    /// mission, and whether the board is playing.
    /// </summary>
    public class Common {

        // 싱글톤
        private static Common m_Instance = null;
        public static Common Shared {
            get {
                if (m_Instance == null) {
                    m_Instance = new Common();
                }
                return m_Instance;
            }
        }

        public eSceneType m_CurSceneType;
        public int m_StageIndex;
        public int m_MissionIndex;
        public bool m_isPlay;
        public bool m_isGravityEffect;
    }
}
