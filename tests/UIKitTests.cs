/*
 * Tests for the UIKit GUI layer. A UIKit holds pages, and its current page draws its UIKObjects
 * each frame. Each object draws the part matching its kind, placed from a transform rect, an
 * anchor and an optional screen-based scale. Helpers build objects at rect (10,20,w,h) and read
 * the harness's record of GUI calls in GUI.drawn; clicks injected with Engine.Click take effect in
 * the next frame. Receiver is the SendMessage target whose fields show what arrived.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Kind = UIKObject.m_ObjType;
using On = UIKObjectTransform.m_TypePositionOn;

/// <summary>
/// calls counts Ping messages and chosen keeps the index sent to Chosen, starting at -1 so that a
/// received 0 still shows.
/// </summary>
public class Receiver : MonoBehaviour
{
    public int calls, chosen = -1;
    void Ping() => calls++;
    void Chosen(int index) => chosen = index;
}

public class UIKitTests : EngineTest
{
    /// <summary>
    /// Pages and default name are set in the AddComponent initializer, before any frame.
    /// </summary>
    static UIKit Kit(string defaultPage, params UIKPage[] pages) =>
        new GameObject("UI").AddComponent<UIKit>(u => { u.m_AllPages.AddRange(pages); u.m_DefaultPageName = defaultPage; });

    static UIKPage Page(string name, params UIKObject[] objects) => new UIKPage(name) { m_Objects = objects.ToList() };

    static UIKObject Obj(Kind kind, string name = "o", On on = On.m_TopLeft, float w = 100, float h = 50) =>
        Scenes.Item(name, kind, on, new Rect(10, 20, w, h));

    /// <summary>
    /// First record of that kind; throws when none was drawn.
    /// </summary>
    static Drawn Draw(string kind) => GUI.drawn.First(d => d.kind == kind);

    [Fact]
    public void PagesOpenByCountDefaultNameAndLookup()
    {
        // With no pages the kit still has a current page, one with no objects.
        Assert.Empty(Kit("").currentPage.m_Objects);
        UIKObject label = Obj(Kind.m_Label, "title");
        UIKPage a = Page("a", label), b = Page("b"), b2 = Page("b");
        // A lone page opens although no page is named b.
        Assert.Same(a, Kit("b", a).currentPage);
        UIKit kit = Kit("b", a, b, b2);
        // With two pages named b, the default name opens the later, b2, while GetPage returns the
        // earlier, b.
        Assert.Same(b2, kit.currentPage);
        kit.OpenPage("a");
        // An unknown name leaves the current page unchanged.
        kit.OpenPage("none");
        Assert.Same(a, kit.currentPage);
        Assert.Same(b, kit.GetPage("b"));
        Assert.Null(kit.GetPage("none"));
        Assert.Same(label, a.GetObject("title"));
        Assert.Null(a.GetObject("none"));
        // After Application.Quit the test expects the default page b2 to be current again.
        Application.Quit();
        Assert.Same(b2, kit.currentPage);
    }

    [Fact]
    public void PageWithGlobalSkinDrawsWithIt()
    {
        var skin = new GUISkin();
        (skin.label.fontSize, skin.button.fontSize, skin.box.fontSize) = (17, 15, 19);
        Kit("", new UIKPage("a") { m_useGlobalSkin = true, m_globalSkin = skin, m_Objects = { new UIKObject { m_Type = Kind.m_Label, m_Label = new UIKLabel() },
            new UIKObject { m_Type = Kind.m_Button, m_Button = new UIKButton() }, new UIKObject { m_Type = Kind.m_Box, m_Box = new UIKBox() } } });
        Frames(1);
        Assert.Equal((17, 15, 19), (Draw("Label").style.fontSize, Draw("Button").style.fontSize, Draw("Box").style.fontSize));
    }

    /// <summary>
    /// On 800x600 the 100x50 rect at (10,20) is placed from the top-left GUI origin. TopRight x =
    /// 800-100-10 = 690 and BottomLeft y = 600-50-20 = 530. Center x = (800-100)/2+10 = 360 but y =
    /// (600-50)/2-20 = 255. Text alignment follows the anchor.
    /// </summary>
    [Theory]
    [InlineData(On.m_TopLeft, 10, 20, TextAnchor.UpperLeft)]
    [InlineData(On.m_TopRight, 690, 20, TextAnchor.UpperRight)]
    [InlineData(On.m_Center, 360, 255, TextAnchor.MiddleCenter)]
    [InlineData(On.m_BottomLeft, 10, 530, TextAnchor.LowerLeft)]
    [InlineData(On.m_BottomRight, 690, 530, TextAnchor.LowerRight)]
    public void LabelIsPlacedAndAlignedByItsAnchor(On on, float x, float y, TextAnchor alignment)
    {
        (Screen.width, Screen.height) = (800, 600);
        UIKObject label = Obj(Kind.m_Label, on: on);
        label.m_Label = new UIKLabel { m_Text = "Hi" };
        Kit("", Page("a", label));
        Frames(1);
        Drawn d = Draw("Label");
        Assert.Equal((x, y, 100f, 50f, "Hi", alignment), (d.rect.x, d.rect.y, d.rect.width, d.rect.height, d.text, d.style.alignment));
        // A custom style replaces the default from the next frame, alignment and font size
        // included.
        label.m_UseCustomStyle = true;
        label.m_Style = new GUIStyle { alignment = TextAnchor.LowerCenter, fontSize = 9 };
        Frames(1);
        Assert.Equal((TextAnchor.LowerCenter, 9), (Draw("Label").style.alignment, Draw("Label").style.fontSize));
    }

    /// <summary>
    /// Auto takes the smaller of width/1024 and height/512: 2560x1080 gives min(2.5, 2.11) =
    /// 1080/512, and 1920x1080 gives min(1.875, 2.11) = 1920/1024. WithWidth uses width/1024 and
    /// WithHeight height/512. Position and size are both multiplied.
    /// </summary>
    [Theory]
    [InlineData(UIKObjectTransform.m_AutosizeTypes.Auto, 2560, 1080, 1080 / 512f)]
    [InlineData(UIKObjectTransform.m_AutosizeTypes.Auto, 1920, 1080, 1920 / 1024f)]
    [InlineData(UIKObjectTransform.m_AutosizeTypes.WithWidth, 2560, 1080, 2.5f)]
    [InlineData(UIKObjectTransform.m_AutosizeTypes.WithHeight, 2560, 1024, 2)]
    public void AutoSizeScalesByTheFactorOfItsType(UIKObjectTransform.m_AutosizeTypes type, float width, float height, float factor)
    {
        UIKObject obj = Obj(Kind.m_Label);
        obj.m_Transform.m_autoSize = true;
        obj.m_Transform.m_AutosizeType = type;
        Rect r = obj.CalculateCompletePosition(width, height);
        Assert.Equal((10 * factor, 20 * factor, 100 * factor, 50 * factor), (r.x, r.y, r.width, r.height));
    }

    [Fact]
    public void FontsScaleWithTheFactor()
    {
        (Screen.width, Screen.height) = (2048, 1024);
        var kinds = new[] { Kind.m_Label, Kind.m_Button, Kind.m_Box, Kind.m_Toggle, Kind.m_DropDownList };
        var objects = kinds.Select(k => Obj(k)).ToArray();
        foreach (var o in objects)
        {
            o.m_Transform.m_autoSize = true;
            (o.m_Label, o.m_Button, o.m_Box, o.m_Toggle) = (new UIKLabel(), new UIKButton(), new UIKBox(), new UIKToggle());
            o.m_DropDownList = new UIKDropDownList { m_Items = { "x" }, m_Show = true };
        }
        Kit("", Page("a", objects));
        Frames(1);
        // At 2048x1024 the factor is 2. Five objects give six records of size 26, the shown
        // drop-down drawing its item as well as its header.
        Assert.Equal(6, GUI.drawn.Count(d => d.style?.fontSize == 26));
    }

    [Fact]
    public void EachKindIsDrawnAndAnInactiveOneIsNot()
    {
        var tex = Scenes.Blank("t");
        UIKObject texture = Obj(Kind.m_Texture), box = Obj(Kind.m_Box), bar = Obj(Kind.m_ProgressBar, w: 200), slider = Obj(Kind.m_Slider), vslider = Obj(Kind.m_Slider), hidden = Obj(Kind.m_Label);
        texture.m_Texture = new UIKTexture { m_Texture = tex };
        box.m_Box = new UIKBox { m_Title = "Box" };
        // On the 200-wide bar the background is full width and the foreground 200 * 25 / 100 = 50.
        // A right-aligned label reads prefix + value + postfix.
        bar.m_ProgressBar = new UIKProgressBar { m_Background = tex, m_Foreground = tex, m_value = 25, m_showPercentLabel = true, m_PercetLabelPos = UIKProgressBar.m_TypePercentLabelPos.m_Right, m_PrefixPercentLabel = "at ", m_PostfixPercentLabel = "%" };
        slider.m_Slider = new UIKSlider { m_Type = UIKSlider.m_SliderType.Horizontal, m_Min = 5, m_Max = 2 };
        vslider.m_Slider = new UIKSlider { m_Type = UIKSlider.m_SliderType.Vertical, m_Min = 3, m_Max = 1 };
        // hidden is inactive and must be missing from the drawn records.
        hidden.m_Active = false;
        Kit("", Page("a", texture, box, bar, slider, vslider, hidden));
        Frames(1);
        // Records follow page order, the progress bar adding three.
        Assert.Equal(new[] { "Texture", "Box", "Texture", "Texture", "Label", "HorizontalSlider", "VerticalSlider" }, GUI.drawn.Select(d => d.kind));
        Assert.Same(tex, GUI.drawn[0].texture);
        Assert.Equal("Box", GUI.drawn[1].text);
        Assert.Equal((200f, 50f), (GUI.drawn[2].rect.width, GUI.drawn[3].rect.width));
        Assert.Equal(("at 25%", TextAnchor.MiddleRight), (GUI.drawn[4].text, GUI.drawn[4].style.alignment));
        // A minimum above the maximum is pulled down to it: 5 with max 2 becomes 2, and 3 with max
        // 1 becomes 1.
        Assert.Equal((2f, 1f), (slider.m_Slider.m_Min, vslider.m_Slider.m_Min));
    }

    [Fact]
    public void ToggleFlipsOnClickAndDropDownOpensChoosesAndSends()
    {
        var receiver = new GameObject("R").AddComponent<Receiver>();
        UIKObject toggle = Obj(Kind.m_Toggle, w: 20, h: 20), list = Obj(Kind.m_DropDownList), empty = Obj(Kind.m_DropDownList);
        toggle.m_Toggle = new UIKToggle();
        // The lists move to x 300 (empty also to y 300) so clicks hit one object each; (15,25)
        // lies inside the toggle's 20x20 rect at (10,20).
        list.m_Transform.m_Pos.x = empty.m_Transform.m_Pos.x = 300;
        list.m_DropDownList = new UIKDropDownList { m_Items = { "low", "high" }, m_ItemHeight = 20, m_ItemDistance = 5, m_Padding = 4 };
        list.m_DropDownList.m_SendMessage.m_Target = receiver.gameObject;
        list.m_DropDownList.m_SendMessage.m_FunctionName = "Chosen";
        empty.m_DropDownList = new UIKDropDownList();
        empty.m_Transform.m_Pos.y = 300;
        Kit("", Page("a", toggle, list, empty));
        Engine.Click(new Vector2(15, 25));
        Frames(1);
        Assert.True(toggle.m_Toggle.m_Value);
        // A closed list draws one button showing its selected item; an empty list shows an error
        // text instead.
        Assert.Equal(new[] { "low", "[uik_error: empty_list]" }, GUI.drawn.Where(d => d.kind == "Button").Select(d => d.text));
        Engine.Click(new Vector2(310, 25));
        Frames(1);
        // The click at (310,25) opens the list, and its items appear from the next frame.
        Assert.True(list.m_DropDownList.m_Show);
        Frames(1);
        Drawn high = GUI.drawn.Single(d => d.text == "high");
        // Item 1 is at x = 300 + 4 padding and y = 20 + 50 below the header + 1 * (20 height + 5
        // distance) + 4 padding = 99, 20 high.
        Assert.Equal((304f, 70f + 25 + 4, 20f), (high.rect.x, high.rect.y, high.rect.height));
        Engine.Click(high.rect.center);
        Frames(1);
        // Choosing stores the index, closes the list and sends Chosen(1).
        Assert.Equal((1, false, 1), (list.m_DropDownList.m_Value, list.m_DropDownList.m_Show, receiver.chosen));
    }

    [Fact]
    public void ScrollAreaDrawsItsContentAndSwipes()
    {
        UIKObject scroll = Obj(Kind.m_Scrollbar, w: 200, h: 200), inner = Obj(Kind.m_Label, "inner");
        inner.m_Label = new UIKLabel { m_Text = "in" };
        scroll.m_Scrollbar = new UIKScrollbar { m_Content = Page("content", inner) };
        Kit("", Page("a", scroll));
        Frames(1);
        // The content page's label is drawn inside the scroll area.
        Assert.Equal("in", Draw("Label").text);
        Input.mousePosition = new Vector3(50, 400, 0);
        Input.PressKey(KeyCode.Mouse0);
        Engine.Click(new Vector2(50, 100));
        Frames(1);
        // The press frame only starts the swipe, so the scroll stays at zero.
        Assert.Equal(Vector2.zero, scroll.m_Scrollbar.m_scrollPosition);
        Input.mousePosition = new Vector3(40, 430, 0);
        Engine.Click(new Vector2(40, 70));
        Frames(1);
        // The pointer moved 10 left and 30 up, shifting the scroll position by (10, 30).
        Assert.Equal((10f, 30f), (scroll.m_Scrollbar.m_scrollPosition.x, scroll.m_Scrollbar.m_scrollPosition.y));
    }

    [Fact]
    public void ClickedButtonPlaysItsSoundAndDoesItsAction()
    {
        // Registers the scene the LoadLevel action loads by name.
        Engine.AddScene("Next", () => { });
        var receiver = new GameObject("R").AddComponent<Receiver>();
        UIKObject button = Obj(Kind.m_Button), next = Obj(Kind.m_Button), label = Obj(Kind.m_Label);
        // The button carries a sound, level, page, URL and message target, so Click below switches
        // only the action.
        button.m_Button = new UIKButton { m_SoundClick = new AudioClip(), m_LevelName = "Next", m_PageName = "b", m_URL = "http://localhost/" };
        button.m_Button.m_SendMessage.m_Target = receiver.gameObject;
        button.m_Button.m_SendMessage.m_FunctionName = "Ping";
        next.m_Button = new UIKButton { m_Action = UIKButton.m_BtnAction.m_OpenPage, m_PageName = "b" };
        label.m_Label = new UIKLabel();
        UIKPage b = Page("b", label, button);
        UIKit kit = Kit("a", Page("a", next), b);
        void Click(UIKButton.m_BtnAction action)
        {
            button.m_Button.m_Action = action;
            Engine.Click(new Vector2(15, 25));
            Frames(1);
        }
        // The click that opens b is used up; b's button at the same spot does not take it.
        Click(UIKButton.m_BtnAction.m_SendMessage);
        Assert.Equal((b, 0), (kit.currentPage, receiver.calls));
        Click(UIKButton.m_BtnAction.m_SendMessage);
        Assert.Equal(1, receiver.calls);
        Click(UIKButton.m_BtnAction.m_OpenPage);
        // OpenPage to b while on b keeps b.
        Assert.Same(b, kit.currentPage);
        Click(UIKButton.m_BtnAction.m_ExitGame);
        Assert.True(Application.quitCalled);
        Click(UIKButton.m_BtnAction.m_OpenURL);
        Assert.Equal("http://localhost/", Application.openedURL);
        // Four sounds from the four clicks on b's button; the first click hit next, which has no
        // sound clip.
        Assert.Equal(4, kit.audio.played.Count);
        // All sounds go through one AudioSource under the kit.
        Assert.Single(kit.gameObject.GetComponentsInChildren<AudioSource>());
        Click(UIKButton.m_BtnAction.m_LoadLevel);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LoadingScreenBarFollowsTheLoadToTheEnd()
    {
        Load(1);
        var bar = (UIKProgressBar)Tagged("Untagged").GetComponent<UIKit>().GetPage("1").GetObject("LoadBar").GetPropertyWithType(Kind.m_ProgressBar);
        // The bar rises 25 per frame from 0 to 100, after which level 2 is loaded.
        var seen = Enumerable.Range(0, 5).Select(i => { Frames(1); return bar.m_value; }).ToArray();
        Assert.Equal(new[] { 0, 25, 50, 75, 100 }, seen);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void CopiesKeepEveryPartAndLookupFindsThem()
    {
        var obj = new UIKObject
        {
            m_Type = Kind.m_Box, m_Button = new UIKButton(), m_Label = new UIKLabel(), m_Texture = new UIKTexture(), m_Box = new UIKBox { m_Title = "T" },
            m_ProgressBar = new UIKProgressBar(), m_Slider = new UIKSlider(), m_Toggle = new UIKToggle(), m_Scrollbar = new UIKScrollbar(), m_DropDownList = new UIKDropDownList(),
            m_Transform = { m_autoSize = true, m_AutosizeType = UIKObjectTransform.m_AutosizeTypes.WithWidth, m_Pos = new Rect(0, 0, 10, 10) },
        };
        // Returns the very part object for the asked kind.
        Assert.Same(obj.m_Slider, obj.GetPropertyWithType(Kind.m_Slider));
        Assert.Same(obj.m_Scrollbar, obj.GetPropertyWithType(Kind.m_Scrollbar));
        Assert.Same(obj.m_DropDownList, obj.GetPropertyWithType(Kind.m_DropDownList));
        // The copy must carry the transform and every part: positions match at 2560x1024
        // (WithWidth factor 2.5) and the box title is drawn without errors.
        var copy = new UIKObject(obj, "copy");
        Assert.Equal(obj.CalculateCompletePosition(2560, 1024), copy.CalculateCompletePosition(2560, 1024));
        Kit("", Page("a", copy));
        Frames(1);
        Assert.Equal("T", Draw("Box").text);
        Assert.Empty(Engine.errors);
    }
}
