/*
 * Settings for a scrolling view: a visible rectangle, a scroll offset, an inner page of objects, a
 * speed, a swipe flag and a horizontal style. The copy constructor deep-copies the inner page,
 * cloning each of its objects, and builds a new GUIStyle.
 */
using UnityEngine;

[System.Serializable]
public class UIKScrollbar {
    public Rect m_screenView = new Rect(0, 0, 100, 100);
    public Vector2 m_scrollPosition = Vector2.zero;
    public UIKPage m_Content = new UIKPage("content", false);
    public int m_Speed = 10;
    public bool m_UseSwipe = true;
    public GUIStyle m_StyleHorizontal;

    public UIKScrollbar() {

    }

    public UIKScrollbar(UIKScrollbar other) {
        m_Content = new UIKPage(other.m_Content, other.m_Content.m_Name);
        m_screenView = new Rect(other.m_screenView);
        m_scrollPosition = other.m_scrollPosition;
        m_Speed = other.m_Speed;
        m_StyleHorizontal = new GUIStyle(other.m_StyleHorizontal);
        m_UseSwipe = other.m_UseSwipe;
    }
}
