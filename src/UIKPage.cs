/*
 * Named, ordered list of UIKObjects with an optional shared skin. The copy constructor clones each
 * object, keeping the source's names, and shares the skin reference. GetObject searches in order
 * and returns the first object with a matching name, or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class UIKPage {
    public string m_Name = "Page";
    public List<UIKObject> m_Objects = new List<UIKObject>();
    public bool m_useGlobalSkin;
    public GUISkin m_globalSkin;

    public UIKPage()
    {

    }

    public UIKPage(string name, bool showSettingsBtn = true)
    {
        m_Name = name;
    }

    public UIKPage(UIKPage other, string name)
    {
        m_Name = name;
        m_useGlobalSkin = other.m_useGlobalSkin;
        m_globalSkin = other.m_globalSkin;

        foreach(var item in other.m_Objects) {
            m_Objects.Add(new UIKObject(item));
        }
    }

    // get a object by name
    public UIKObject GetObject(string name) {
        foreach (var item in m_Objects) {
            if (item.m_Name == name)
            {
                return item;
            }
        }

        return null;
    }
}
