/*
 * Describes one on-screen UI element: its name, active flag, color, optional style, a transform,
 * and one field for each of the nine kinds of part. CalculateCompletePosition turns the
 * transform's m_Pos into a screen rectangle. It recomputes a scale factor when the given screen
 * size differs from the last call, scales m_Pos when autosize is on, and anchors the result to a
 * corner or the center. The result is stored in m_Transform.m_completePos. GetPropertyWithType
 * returns the part field matching a kind value.
 */
using UnityEngine;

[System.Serializable]
public class UIKObject {
    /// <summary>
    /// Height is divided by 512 and width by 1024, so a 1024x512 screen gives a factor of 1 under
    /// any autosize type.
    /// </summary>
    private const int _CommonFactor = 512; // factor divisor for normalize a size using the screen height or width
    public string m_Name = string.Empty; // Name for identify and find a UIK object
    public bool m_Active = true; // For auto-define, if is a active object or no
    public UIKObjectTransform m_Transform = new UIKObjectTransform(); // For auto-define, when created, width and height 
    public enum m_ObjType { m_Button, m_Label, m_Texture, m_Box, m_ProgressBar, m_Slider, m_Toggle, m_Scrollbar, m_DropDownList };
    public m_ObjType m_Type;

    public Color m_Color = Color.white; // Final color when draw an object (if not, will use the default skin)
    public bool m_UseCustomStyle = false; // For auto-define, for using a custom GUIStyle
    public GUIStyle m_Style = null;

    public UIKButton m_Button = null;
    public UIKLabel m_Label = null;
    public UIKTexture m_Texture = null;
    public UIKBox m_Box = null;
    public UIKProgressBar m_ProgressBar = null;
    public UIKSlider m_Slider = null;
    public UIKToggle m_Toggle = null;
    public UIKScrollbar m_Scrollbar = null;
    public UIKDropDownList m_DropDownList = null;

    /// <summary>
    /// Set by CalculateCompletePosition whenever the screen size changes; it multiplies every m_Pos
    /// value when autosize is on.
    /// </summary>
    public float m_Factor; // auto-size factor
    /// <summary>
    /// lastHeight and lastWidth start at 0, so the first call with a nonzero screen size is treated
    /// as a resize.
    /// </summary>
    private float lastHeight; // for compare the last screen heigh, if is different, update m_Factor
    private float lastWidth; // for compare the last screen width, if is different, update m_Factor

    public UIKObject()
    {

    }

    public UIKObject(UIKObject other, string name = "UIKNull")
    {
        // "UIKNull" means keep the source's name; any other string, including an empty one,
        // renames the copy.
        m_Name = name == "UIKNull" ? other.m_Name : name;
        m_Active = other.m_Active;
        m_Color = other.m_Color;
        // The transform copy carries m_Pos and its settings but not m_completePos, and m_Factor
        // and the last sizes stay at zero here, so the copy's first CalculateCompletePosition call
        // recomputes everything.
        m_Transform = new UIKObjectTransform(other.m_Transform);

        m_Type = other.m_Type;
        m_UseCustomStyle = other.m_UseCustomStyle;
        // The style and every part are rebuilt through their copy constructors, so the copy gets
        // new part objects, though some parts still share inner references such as textures and
        // certain styles with the source.
        m_Style = new GUIStyle(other.m_Style);
        m_Box = new UIKBox(other.m_Box);
        m_Button = new UIKButton(other.m_Button);
        m_DropDownList = new UIKDropDownList(other.m_DropDownList);
        m_Label = new UIKLabel(other.m_Label);
        m_ProgressBar = new UIKProgressBar(other.m_ProgressBar);
        m_Scrollbar = new UIKScrollbar(other.m_Scrollbar);
        m_Slider = new UIKSlider(other.m_Slider);
        m_Texture = new UIKTexture(other.m_Texture);
        m_Toggle = new UIKToggle(other.m_Toggle);
    }

    // Calculate the complete position (if is autosize get a multiplication with useSize)
    public Rect CalculateCompletePosition(float screenWidth, float screenHeight)
    {
        // only apply factor if a diferent screen resolution are being used
        bool resized = lastWidth != screenWidth || lastHeight != screenHeight;
        if (resized)
        {
            switch (m_Transform.m_AutosizeType)
            {
                case UIKObjectTransform.m_AutosizeTypes.Auto:
                    // Height decides only on screens more than twice as wide as tall: 1920x1080
                    // gives 1920/1024 = 1.875, while 2560x1080 gives 1080/512 ≈ 2.11.
                    if (screenHeight < screenWidth / 2)
                        m_Factor = screenHeight / _CommonFactor;
                    else
                        m_Factor = screenWidth / (_CommonFactor * 2);
                    break;

                case UIKObjectTransform.m_AutosizeTypes.WithHeight:
                    m_Factor = screenHeight / _CommonFactor;
                    break;

                case UIKObjectTransform.m_AutosizeTypes.WithWidth:
                    m_Factor = screenWidth / (_CommonFactor * 2);
                    break;
            }

            // Stored after the factor update so the next call with the same size keeps the current
            // factor.
            lastWidth = screenWidth;
            lastHeight = screenHeight;
        }

        
        // Layout is recomputed when the screen size changed or m_completePos differs from m_Pos.
        // Otherwise the stored rectangle is returned unchanged.
        if (resized || m_Transform.m_completePos.x != m_Transform.m_Pos.x || m_Transform.m_completePos.y != m_Transform.m_Pos.y ||
            m_Transform.m_completePos.width != m_Transform.m_Pos.width || m_Transform.m_completePos.height != m_Transform.m_Pos.height) {
            // Width and height are computed first because the right, bottom and center anchors
            // subtract them from the screen edges.
            m_Transform.m_completePos.width = m_Transform.m_autoSize ? m_Transform.m_Pos.width * m_Factor : m_Transform.m_Pos.width;
            m_Transform.m_completePos.height = m_Transform.m_autoSize ? m_Transform.m_Pos.height * m_Factor : m_Transform.m_Pos.height;

            switch (m_Transform.m_PositionOn)
            {
                case UIKObjectTransform.m_TypePositionOn.m_TopLeft:
                    // Top-left offsets are added on both axes, measured from the screen origin.
                    m_Transform.m_completePos.x = m_Transform.m_completePos.y = 0;

                    m_Transform.m_completePos.x += m_Transform.m_autoSize ? m_Transform.m_Pos.x * m_Factor : m_Transform.m_Pos.x;
                    m_Transform.m_completePos.y += m_Transform.m_autoSize ? m_Transform.m_Pos.y * m_Factor : m_Transform.m_Pos.y;

                    break;

                case UIKObjectTransform.m_TypePositionOn.m_TopRight:
                    // From the right edge, a positive x offset moves the element left, while y
                    // still moves it down.
                    m_Transform.m_completePos.x = screenWidth - m_Transform.m_completePos.width;
                    m_Transform.m_completePos.y = 0;

                    m_Transform.m_completePos.x -= m_Transform.m_autoSize ? m_Transform.m_Pos.x * m_Factor : m_Transform.m_Pos.x;
                    m_Transform.m_completePos.y += m_Transform.m_autoSize ? m_Transform.m_Pos.y * m_Factor : m_Transform.m_Pos.y;

                    break;

                case UIKObjectTransform.m_TypePositionOn.m_BottomLeft:
                    m_Transform.m_completePos.x = 0;
                    // From the bottom edge, a positive y offset moves the element up.
                    m_Transform.m_completePos.y = screenHeight - m_Transform.m_completePos.height;

                    m_Transform.m_completePos.x += m_Transform.m_autoSize ? m_Transform.m_Pos.x * m_Factor : m_Transform.m_Pos.x;
                    m_Transform.m_completePos.y -= m_Transform.m_autoSize ? m_Transform.m_Pos.y * m_Factor : m_Transform.m_Pos.y;

                    break;

                case UIKObjectTransform.m_TypePositionOn.m_BottomRight:
                    m_Transform.m_completePos.x = screenWidth - m_Transform.m_completePos.width;
                    m_Transform.m_completePos.y = screenHeight - m_Transform.m_completePos.height;

                    m_Transform.m_completePos.x -= m_Transform.m_autoSize ? m_Transform.m_Pos.x * m_Factor : m_Transform.m_Pos.x;
                    m_Transform.m_completePos.y -= m_Transform.m_autoSize ? m_Transform.m_Pos.y * m_Factor : m_Transform.m_Pos.y;

                    break;

                // Example: 1920x1080 with autosize, factor 1.875, m_Pos (10,20,100,40) gives size
                // 187.5x75, x = 960-93.75+18.75 = 885, y = 540-37.5-37.5 = 465; positive x moves
                // right, positive y moves up.
                case UIKObjectTransform.m_TypePositionOn.m_Center:
                    m_Transform.m_completePos.x = screenWidth / 2 - m_Transform.m_completePos.width / 2;
                    m_Transform.m_completePos.y = screenHeight / 2 - m_Transform.m_completePos.height / 2;

                    m_Transform.m_completePos.x += m_Transform.m_autoSize ? m_Transform.m_Pos.x * m_Factor : m_Transform.m_Pos.x;
                    m_Transform.m_completePos.y -= m_Transform.m_autoSize ? m_Transform.m_Pos.y * m_Factor : m_Transform.m_Pos.y;

                    break;
            }

            // Rect is a struct, so m_lastPos receives a snapshot of m_Pos.
            m_Transform.m_lastPos = m_Transform.m_Pos;
            return m_Transform.m_completePos;
        }

        return m_Transform.m_completePos;
    }

    /// <summary>
    /// Returns the part matching the given type. Callers must cast the result.
    /// </summary>
    public object GetPropertyWithType(m_ObjType type)
    {
        // The lookup ignores m_Type, and the default case is reached only for values outside the
        // enum; the result is null when that part was never assigned.
        switch (type)
        {
            case m_ObjType.m_Box:
                return m_Box;

            case m_ObjType.m_Button:
                return m_Button;

            case m_ObjType.m_Label:
                return m_Label;

            case m_ObjType.m_ProgressBar:
                return m_ProgressBar;

            case m_ObjType.m_Texture:
                return m_Texture;

            case m_ObjType.m_Toggle:
                return m_Toggle;

            case m_ObjType.m_Slider:
                return m_Slider;

            case m_ObjType.m_Scrollbar:
                return m_Scrollbar;

            case m_ObjType.m_DropDownList:
                return m_DropDownList;

            default:
                return null;
        }
    }
}
