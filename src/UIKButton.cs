using UnityEngine;

[System.Serializable]
public class UIKButton {
    public enum m_BtnAction { m_LoadLevel, m_SendMessage, m_OpenPage, m_ExitGame, m_OpenURL };

    public string m_Text = string.Empty; // text for render
    public AudioClip m_SoundClick = null; // sound played on click
    public m_BtnAction m_Action; // what a click does
    public string m_LevelName = string.Empty; // level to load
    public UIKSendMessage m_SendMessage = new UIKSendMessage(); // message to send
    public string m_PageName = string.Empty; // page to open
    public string m_URL = string.Empty; // url to open

    public UIKButton() {

    }

    /// <summary>
    /// The click sound is shared by reference; the message is copied.
    /// </summary>
    public UIKButton(UIKButton other) {
        m_Action = other.m_Action;
        m_LevelName = other.m_LevelName;
        m_PageName = other.m_PageName;
        m_SendMessage = new UIKSendMessage(other.m_SendMessage);
        m_SoundClick = other.m_SoundClick;
        m_Text = other.m_Text;
        m_URL = other.m_URL;
    }
}
