/*
 * Drives one stage button on the stage select screen. It shows that stage's star total, swaps in a
 * gold version once all its stars are earned, and darkens the button while total progress is below
 * the stage's threshold. When pressed, it either opens the mission select scene or shows the
 * unlock popup. Start reads COMMON.Common.Shared and DataManager.Shared, which must be ready. Play
 * relies on m_PrevStageStarCount, which Start computes. Stars come from save keys of the form
 * "Stage{stage}_{mission}" for up to 24 missions.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSelect : UI_Button_Base {

    // Common
    private COMMON.Common m_Common;

    // Save
    private DataManager m_DataManager;

    // Stage
    public int m_Stage;
    public GameObject m_Stage_Obj;
    public GameObject m_Stage_Gold_Obj;
    public Transform m_Stage_Gold_Image;
    public UILabel m_Count;
    public UILabel m_ShadowCount;

    private UI2DSprite m_StageImage;
    public List<Sprite> m_StageImageList = new List<Sprite>();
    public List<Sprite> m_StageGoldImageList = new List<Sprite>();

    // Unlock
    public UI_Popup_StageUnlock m_UI_Popup_StageUnlock;
    /// <summary>
    /// Sum of saved stars over stages 1 to 6. Start fills it only when m_Stage is above 1, and Play
    /// compares it with the unlock thresholds.
    /// </summary>
    private int m_PrevStageStarCount;
    
    void OnDestroy() {
        m_Common = null;
        m_DataManager = null;

        m_Stage_Obj = null;
        m_Stage_Gold_Obj = null;
        m_Stage_Gold_Image = null;
        m_Count = null;
        m_ShadowCount = null;
        m_StageImageList.Clear();
        m_StageImageList = null;
        m_StageGoldImageList.Clear();
        m_StageGoldImageList = null;

        m_UI_Popup_StageUnlock = null;

        m_StageImage = null;
    }

    void Start() {
        m_Common = COMMON.Common.Shared;
        m_DataManager = DataManager.Shared;

        // In the mission select scene the button shows the current stage from COMMON.Common
        // instead of its inspector value. The sprite lists are indexed by stage minus one, so
        // stage 1 uses element 0.
        if ( m_Common.m_CurSceneType == COMMON.eSceneType.eMissionSelect) {
            m_Stage = m_Common.m_StageIndex;

            // 배경이미지 Setting
            UI2DSprite stageImg = m_Button.GetComponent<UI2DSprite>();
            stageImg.sprite2D = m_StageImageList[m_Stage - 1];
            // Sizes the widget to the sprite's texture rect so it shows at native pixel size. The
            // inherited shadow widget copies the same sprite and size.
            stageImg.width = (int)m_StageImageList[m_Stage - 1].textureRect.width;
            stageImg.height = (int)m_StageImageList[m_Stage - 1].textureRect.height;
            UI2DSprite shadowImg = m_Shadow.GetComponent<UI2DSprite>();
            shadowImg.sprite2D = stageImg.sprite2D;
            shadowImg.width = stageImg.width;
            shadowImg.height = stageImg.height;

            // 배경이미지 Setting
            UI2DSprite stage_goldImg = m_Stage_Gold_Image.GetComponent<UI2DSprite>();
            stage_goldImg.sprite2D = m_StageGoldImageList[m_Stage - 1];
            stage_goldImg.width = (int)m_StageGoldImageList[m_Stage - 1].textureRect.width;
            stage_goldImg.height = (int)m_StageGoldImageList[m_Stage - 1].textureRect.height;
        }

        // Star Data
        int starCount = 0;
        // Counting stops at the first mission with no saved entry, so stars after a gap are not
        // counted. For example, missions 1 to 3 saved as 3, 2 and 3, with mission 4 unsaved, give
        // a count of 8.
        for( int i = 1; i <= 24; i++) {
            string starString = m_DataManager.Load_Data( "Stage" + m_Stage + "_" + i );
            if (starString != null) {
                starCount += int.Parse( starString);
            } else
                break;
        }

        // Stage Gold (3*24 = 72개 모두 별 획득했을시 GoldStage 열림)
        if (m_Stage_Gold_Obj != null) {
            // For buttons that have a gold object, the normal object is hidden first, then exactly
            // one of the two is shown. The limit of 72 is 3 stars times 24 missions. In the gold
            // case m_Button is redirected to the gold image, so the image and darkening below
            // apply to the gold sprite.
            m_Stage_Obj.SetActive( false);

            if (starCount < 72) {
                m_Stage_Obj.SetActive( true);
            } else {
                m_Button = m_Stage_Gold_Image;
                m_Stage_Gold_Obj.SetActive( true);
            }
        }

        m_StageImage = m_Button.GetComponent<UI2DSprite>();

        // Stage 해금 기능
        if (m_Stage > 1) {
            // 전체 스테이지 star 개수 확인
            for( int i = 1; i <= 6; i++) {
                // The total covers stages 1 to 6, including this stage itself, and each stage
                // stops at its own first unsaved mission.
                for( int j = 1; j <= 24; j++) {
                    string starString = m_DataManager.Load_Data( "Stage" + i + "_" + j );
                    if (starString != null) {
                        m_PrevStageStarCount += int.Parse( starString);
                    } else
                        break;
                }
            }

            // star 개수에 따른 Solid
            if (m_Stage == 2) {
                // The cumulative thresholds are 60, 122, 184, 245 and 300 stars for stages 2 to 6.
                // Below its threshold the image is tinted half-transparent black. For example,
                // stage 3 with 121 stars in total stays dark.
                if (m_PrevStageStarCount < 60) {
                    m_StageImage.color = new Color(0f, 0f, 0f, 0.5f);
                }
            } else if (m_Stage == 3) {
                if (m_PrevStageStarCount < 122) {
                    m_StageImage.color = new Color( 0f, 0f, 0f, 0.5f);
                }
            } else if (m_Stage == 4) {
                if (m_PrevStageStarCount < 184) {
                    m_StageImage.color = new Color( 0f, 0f, 0f, 0.5f);
                }
            } else if (m_Stage == 5) {
                if (m_PrevStageStarCount < 245) {
                    m_StageImage.color = new Color( 0f, 0f, 0f, 0.5f);
                }
            } else if (m_Stage == 6) {
                if (m_PrevStageStarCount < 300) {
                    m_StageImage.color = new Color( 0f, 0f, 0f, 0.5f);
                }
            }
        }

        // The label shows only this stage's own count, for example "X 8", and the shadow label
        // mirrors it.
        m_Count.text = "X " + starCount.ToString();
        m_ShadowCount.text = m_Count.text;
    }

    /// <summary>
    /// Writes the stage into the shared COMMON state and resets the mission index before deciding
    /// anything. Stage 1 always opens mission select.
    /// </summary>
    public void Play() {
        m_Common.m_StageIndex = m_Stage;

        m_Common.m_MissionIndex = 0;

        if (m_Stage == 1) {
            UI_SceneChange.Shared.Set_SceneChange( COMMON.eSceneType.eMissionSelect);

        } else {
            
            // Uses the same thresholds as Start's darkening, so the two chains must stay in step
            // for the look to match the behaviour. Stages above 6 never count as locked.
            bool isSolid = false;
            if( m_Stage == 2) {
                if ( m_PrevStageStarCount < 60) {
                    isSolid = true;
                }
            } else if( m_Stage == 3) {
                if ( m_PrevStageStarCount < 122) {
                    isSolid = true;
                }
            } else if( m_Stage == 4) {
                if ( m_PrevStageStarCount < 184) {
                    isSolid = true;
                }
            } else if( m_Stage == 5) {
                if ( m_PrevStageStarCount < 245) {
                    isSolid = true;
                }
            } else if( m_Stage == 6) {
                if ( m_PrevStageStarCount < 300) {
                    isSolid = true;
                }
            }

            if( isSolid) {
                // A locked stage shows the popup and returns without changing scene. m_StageIndex
                // has already been set to this stage at that point.
                m_UI_Popup_StageUnlock.Show_Popup();
                m_UI_Popup_StageUnlock.Set_Stage();
                return;
            }

            UI_SceneChange.Shared.Set_SceneChange( COMMON.eSceneType.eMissionSelect);
        }
    }
}
