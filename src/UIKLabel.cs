using UnityEngine;

[System.Serializable]
public class UIKLabel {
    public string m_Text = string.Empty; // text for render

    public UIKLabel() {

    }

    public UIKLabel(UIKLabel other) {
        m_Text = other.m_Text;
    }
}
