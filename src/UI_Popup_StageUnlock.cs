using UnityEngine;

/// <summary>
/// Popup that tells the player which stage is still locked.
/// </summary>
public class UI_Popup_StageUnlock : MonoBehaviour {

    public UILabel m_StageLabel;

    public void Show_Popup() {
        gameObject.SetActive( true);
    }

    // The locked stage is the one StageSelect.Play has just chosen.
    public void Set_Stage() {
        m_StageLabel.text = "Stage " + COMMON.Common.Shared.m_StageIndex;
    }
}
