/*
 * Pairs a texture with a ScaleMode; the copy constructor shares the texture reference.
 */
using UnityEngine;

[System.Serializable]
public class UIKTexture {
    public ScaleMode m_ScaleMode;
    public Texture2D m_Texture = null; // texture to be rendered

    public UIKTexture() {

    }

    public UIKTexture(UIKTexture other) {
        m_ScaleMode = other.m_ScaleMode;
        m_Texture = other.m_Texture;
    }
}
