/*
 * Holds a slider's orientation, range, current value and thumb style; the copy constructor shares
 * the thumb GUIStyle with the source instead of cloning it.
 */
using UnityEngine;

[System.Serializable]
public class UIKSlider {
    public enum m_SliderType { Vertical, Horizontal };

    public m_SliderType m_Type;
    public float m_Min = 0;
    public float m_Max = 1;
    public float m_Value = 0.5f;
    public GUIStyle m_StyleThumb = new GUIStyle();

    public UIKSlider() {

    }

    public UIKSlider(UIKSlider other) {
        m_Max = other.m_Max;
        m_Min = other.m_Min;
        m_StyleThumb = other.m_StyleThumb;
        m_Type = other.m_Type;
        m_Value = other.m_Value;
    }
}
