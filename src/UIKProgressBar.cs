/*
 * Settings for a progress bar: background and foreground textures, a value, a foreground
 * rectangle, and an optional percent label with its position, prefix, postfix and style. The copy
 * constructor copies values and rectangles but shares the textures and the label style with the
 * source.
 */
using UnityEngine;

[System.Serializable]
public class UIKProgressBar {
    public enum m_TypePercentLabelPos { m_Left, m_Center, m_Right };

    public Texture2D m_Background = null; // background texture (usually the border)
    public Texture2D m_Foreground = null; // foreground texture (progressbar "green" image)

    public int m_value = 50; // value from 0 to 100
    public Rect m_foregRect = new Rect();
    
    // percent label
    public bool m_showPercentLabel = false; // should show percent label
    public m_TypePercentLabelPos m_PercetLabelPos; // position
    public Rect m_percentLabelRect = new Rect();
    public string m_PrefixPercentLabel = string.Empty;
    public string m_PostfixPercentLabel = string.Empty;
    public GUIStyle m_defaultLabelStyle = new GUIStyle();

    public UIKProgressBar() {

    }

    public UIKProgressBar(UIKProgressBar other) {
        m_Background = other.m_Background;
        // GUIStyle is a class, so this assigns a shared reference: changing the style's properties
        // on either bar affects both, unlike the new GUIStyle made in UIKObject's copy.
        m_defaultLabelStyle = other.m_defaultLabelStyle;
        m_foregRect = new Rect(other.m_foregRect);
        m_Foreground = other.m_Foreground;
        m_percentLabelRect = new Rect(other.m_percentLabelRect);
        m_PercetLabelPos = other.m_PercetLabelPos;
        m_PostfixPercentLabel = other.m_PostfixPercentLabel;
        m_PrefixPercentLabel = other.m_PrefixPercentLabel;
        m_showPercentLabel = other.m_showPercentLabel;
        m_value = other.m_value;
    }
}
