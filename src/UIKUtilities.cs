using UnityEngine;

public class UIKUtilities : MonoBehaviour {
    /// <summary>
    /// Channels are truncated, not rounded, so 0.5 becomes 127 ("7F"). Alpha is ignored, so white
    /// gives "#FFFFFF".
    /// </summary>
    public static string RGB2HEX(Color arg) // Convert from RGB color to Hex (Ex: green - RGB: 0,1,0 - HEX: 00:FF:00)
    {
        return "#" + ((int)(arg.r * 255)).ToString("X2") + ((int)(arg.g * 255)).ToString("X2") + ((int)(arg.b * 255)).ToString("X2");
    }
}
