using UnityEngine;

[System.Serializable]
public class UIKBox {
    public string m_Title = string.Empty; // title for render

    public UIKBox() {

    }

    public UIKBox(UIKBox other) {
        m_Title = other.m_Title;
    }
}
