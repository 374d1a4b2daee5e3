using UnityEngine;

[System.Serializable]
public class UIKToggle {
    public string m_Text = string.Empty; // text for render - display the toggle value
    public bool m_Value = false; // current toggle value

    public UIKToggle() {

    }

    /// <summary>
    /// Copies the label text and the current state.
    /// </summary>
    public UIKToggle(UIKToggle other) {
        m_Text = other.m_Text;
        m_Value = other.m_Value;
    }
}
