using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UIKDropDownList {
    public List<string> m_Items = new List<string>(); // items to choose from
    public int m_Value = 0; // index of the chosen item
    public bool m_Show = false; // is the list open
    public float m_ItemHeight = 20;
    public float m_ItemDistance = 0;
    public float m_Padding = 0;
    public GUIStyle m_activeItem = new GUIStyle(); // style of the chosen item
    public GUIStyle m_normalItem = new GUIStyle(); // style of the other items
    public Texture2D m_Background = null; // texture behind the open list
    public UIKSendMessage m_SendMessage = new UIKSendMessage(); // receives the chosen index

    public UIKDropDownList() {

    }

    /// <summary>
    /// The items, styles and message are copied; the background texture is shared.
    /// </summary>
    public UIKDropDownList(UIKDropDownList other) {
        m_activeItem = new GUIStyle(other.m_activeItem);
        m_Background = other.m_Background;
        m_ItemDistance = other.m_ItemDistance;
        m_ItemHeight = other.m_ItemHeight;
        m_Items = new List<string>(other.m_Items);
        m_normalItem = new GUIStyle(other.m_normalItem);
        m_Padding = other.m_Padding;
        m_SendMessage = new UIKSendMessage(other.m_SendMessage);
        m_Show = other.m_Show;
        m_Value = other.m_Value;
    }
}
