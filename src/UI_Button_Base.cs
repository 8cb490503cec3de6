using UnityEngine;

/// <summary>
/// Base of the menu buttons: the button image and its shadow.
/// </summary>
public class UI_Button_Base : MonoBehaviour {

    public Transform m_Button;
    public Transform m_Shadow;
}
