/*
 * Holds an element's anchor, its unscaled rectangle m_Pos, autosize settings and the screen
 * rectangle m_completePos that UIKObject.CalculateCompletePosition fills in. The copy constructor
 * copies only the inputs, so m_completePos and m_lastPos start empty on a copy.
 */
using UnityEngine;

[System.Serializable]
public class UIKObjectTransform {
    public enum m_AutosizeTypes { Auto, WithWidth, WithHeight };
    public enum m_TypePositionOn { m_TopLeft, m_TopRight, m_Center, m_BottomLeft, m_BottomRight };
    public m_TypePositionOn m_PositionOn;
    
    public Rect m_Pos = new Rect();
    public Rect m_lastPos;
    public Rect m_completePos = new Rect();
    public bool m_autoSize;
    public m_AutosizeTypes m_AutosizeType;

    public UIKObjectTransform() {
        
    }

    /// <summary>
    /// Copies the anchor, the autosize flag and type, and the position rectangle.
    /// </summary>
    public UIKObjectTransform(UIKObjectTransform other) {
        m_autoSize = other.m_autoSize;
        m_AutosizeType = other.m_AutosizeType;
        m_PositionOn = other.m_PositionOn;
        m_Pos = new Rect(other.m_Pos);
    }
}
