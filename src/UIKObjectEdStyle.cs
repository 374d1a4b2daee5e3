/*
 * Serializable holder of flags named after GUIStyle's eight states and its border, margin, padding
 * and overflow offsets, plus two float offsets; it has no behavior and every field starts false or
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class UIKObjectEdStyle {
    public bool ed_st_foldout = false;

    // states
    public bool fs_normal = false;
    public bool fs_hover = false;
    public bool fs_active = false;
    public bool fs_focused = false;

    public bool fs_onnormal = false;
    public bool fs_onhover = false;
    public bool fs_onactive = false;
    public bool fs_onfocused = false;

    // square corner submenus
    public bool fs_border = false;
    public bool fs_margin = false;
    public bool fs_padding = false;
    public bool fs_overflow = false;

    // offset values
    public float fs_oX = 0;
    public float fs_oY = 0;
}
