using UnityEngine;

[System.Serializable]
public class UIKSendMessage {
    /// <summary>
    /// Target and function name together identify the receiver of a message call.
    /// </summary>
    public GameObject m_Target = null; // gameobject target for invoke a function
    public string m_FunctionName = string.Empty; // function name to invoke gameObject


    public UIKSendMessage() {
    }

    /// <summary>
    /// The target object is shared by reference, not duplicated.
    /// </summary>
    public UIKSendMessage(UIKSendMessage other) {
        m_FunctionName = other.m_FunctionName;
        m_Target = other.m_Target;
    } 
}
