/*
 * Draws a set of immediate-mode GUI pages, each a list of widget descriptions, and reacts to the
 * clicks and edits those widgets produce. PageInit picks the starting page when the component
 * wakes or is enabled, and OnGUI then renders currentPage every GUI pass. RenderPage walks a
 * page's objects in order and hands each one to RenderObject, which resolves its rectangle and
 * style and draws it by type. Button actions and scroll views feed back into the same flow:
 * OpenPage swaps currentPage, and a scroll view renders a nested page through RenderPage with its
 * own reference size.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIKit : MonoBehaviour {
	/// <summary>
	/// When false, OnGUI draws nothing outside play mode even though the component runs in the
	/// editor.
	/// </summary>
	public bool m_ExecuteInEditMode;
	public UIKPage currentPage;
	public List<UIKPage> m_AllPages = new List<UIKPage>();
	public string m_DefaultPageName = string.Empty;
	
	/// <summary>
	/// Last mouse position seen by the swipe handler. All scroll views on this component share it.
	/// </summary>
	Vector3 msPos = new Vector3();
	
	void Awake(){
		PageInit();
	}
	void OnEnable(){
		PageInit();
	}
	/// <summary>
	/// With exactly one page that page is used, with none an empty page is created, and otherwise
	/// the page named by m_DefaultPageName is chosen. If that name matches nothing, currentPage
	/// keeps its previous value.
	/// </summary>
	public void PageInit(){
		if(m_AllPages.Count == 1)
			currentPage = m_AllPages[m_AllPages.Count-1];
		else if(m_AllPages.Count == 0)
			currentPage = new UIKPage();
		else
			OpenPage(m_DefaultPageName);
	}
	/// <summary>
	/// The loop does not stop at a match, so when several pages share a name the last one wins,
	/// unlike GetPage, which returns the first.
	/// </summary>
	public void OpenPage(string name){
		for(int i = 0; i < m_AllPages.Count; i++){
			if(m_AllPages[i].m_Name == name)
				currentPage = m_AllPages[i];
		}
	}
	/// <summary>
	/// The page's skin is assigned to GUI.skin and stays in effect for all later drawing until
	/// another page replaces it.
	/// </summary>
	void RenderPage(ref UIKPage m_Page, int m_width, int m_height){
		if(m_Page.m_useGlobalSkin)
			GUI.skin = m_Page.m_globalSkin;
		
		for(int i = 0; i < m_Page.m_Objects.Count; i++){
			RenderObject(m_Page.m_Objects[i], m_width, m_height);
		}
	}
	public void RenderObject(UIKObject obj, int m_width, int m_height)
	{
		// Inactive objects are skipped entirely, so they neither draw nor handle input.
		if(!obj.m_Active)
			return;
		GUIStyle oStyle;
		GUI.backgroundColor = obj.m_Color;
		Rect tempRect = obj.CalculateCompletePosition(m_width, m_height);

		switch(obj.m_Type){
			case UIKObject.m_ObjType.m_Label:
				if(!obj.m_UseCustomStyle){
					oStyle = new GUIStyle(GUI.skin.label);
				}
				else
					oStyle = new GUIStyle(obj.m_Style);
				
				// A skin font size of 0 is written back into the shared skin as 13 so the scaling
				// below has a real base. Example: auto size, no custom style, factor 1.5 gives
				// (int)(13 * 1.5) = 19.
				GUI.skin.label.fontSize = (GUI.skin.label.fontSize == 0) ? 13 : GUI.skin.label.fontSize;
				oStyle.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_Style.fontSize * obj.m_Factor):(int)(GUI.skin.label.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_Style.fontSize:GUI.skin.label.fontSize;
				if(!obj.m_UseCustomStyle)
				{
					// Alignment follows the anchor corner only for the default style; a custom
					// style keeps its own alignment.
					switch(obj.m_Transform.m_PositionOn)
					{
						case UIKObjectTransform.m_TypePositionOn.m_BottomLeft: oStyle.alignment = TextAnchor.LowerLeft;break;
						case UIKObjectTransform.m_TypePositionOn.m_BottomRight: oStyle.alignment = TextAnchor.LowerRight;break;
						case UIKObjectTransform.m_TypePositionOn.m_Center: oStyle.alignment = TextAnchor.MiddleCenter;break;
						case UIKObjectTransform.m_TypePositionOn.m_TopLeft: oStyle.alignment = TextAnchor.UpperLeft;break;
						case UIKObjectTransform.m_TypePositionOn.m_TopRight: oStyle.alignment = TextAnchor.UpperRight;break;
					}
				}
				GUI.Label(tempRect, obj.m_Label.m_Text, oStyle);
			break;
			case UIKObject.m_ObjType.m_Texture:
				// Draws at the rect stored in the transform's m_completePos field, not at
				// tempRect.
				GUI.DrawTexture(obj.m_Transform.m_completePos, obj.m_Texture.m_Texture, obj.m_Texture.m_ScaleMode);
			break;
		case UIKObject.m_ObjType.m_Button:
			if(!obj.m_UseCustomStyle)
				oStyle = new GUIStyle(GUI.skin.button);
			else
				oStyle = new GUIStyle(obj.m_Style);
			
			GUI.skin.button.fontSize = (GUI.skin.button.fontSize == 0) ? 13 : GUI.skin.button.fontSize;
			oStyle.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_Style.fontSize * obj.m_Factor):(int)(GUI.skin.button.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_Style.fontSize:GUI.skin.button.fontSize;
				if(GUI.Button(tempRect, obj.m_Button.m_Text, oStyle))
				{
					if(obj.m_Button.m_SoundClick != null)
					{
						// An AudioSource is added on first use, so the object needs none up front.
						if(gameObject.GetComponent<AudioSource>() == null)
							gameObject.AddComponent<AudioSource>();
						audio.PlayOneShot(obj.m_Button.m_SoundClick);
					}
					switch(obj.m_Button.m_Action)
					{
						case UIKButton.m_BtnAction.m_LoadLevel:
							Application.LoadLevel(obj.m_Button.m_LevelName);
						break;
						case UIKButton.m_BtnAction.m_SendMessage:
							obj.m_Button.m_SendMessage.m_Target.SendMessage(obj.m_Button.m_SendMessage.m_FunctionName);
						break;
						case UIKButton.m_BtnAction.m_OpenPage:
							OpenPage(obj.m_Button.m_PageName);
						break;
						case UIKButton.m_BtnAction.m_ExitGame:
							// Debug.Break pauses the editor, because Application.Quit has no
							// effect there.
							if(Application.isEditor)
								Debug.Break();
							else
								Application.Quit();
						break;
						case UIKButton.m_BtnAction.m_OpenURL:
							Application.OpenURL(obj.m_Button.m_URL);
						break;
					}
				}
			break;
			case UIKObject.m_ObjType.m_Box:
				if(!obj.m_UseCustomStyle)
					oStyle = new GUIStyle(GUI.skin.box);
				else
					oStyle = new GUIStyle(obj.m_Style);
				
				GUI.skin.box.fontSize = (GUI.skin.box.fontSize == 0) ? 13 : GUI.skin.box.fontSize;
				oStyle.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_Style.fontSize * obj.m_Factor):(int)(GUI.skin.box.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_Style.fontSize:GUI.skin.box.fontSize;
				GUI.Box(tempRect, obj.m_Box.m_Title, oStyle);
			break;
			case UIKObject.m_ObjType.m_ProgressBar:
				if(!obj.m_UseCustomStyle){
					oStyle =  new GUIStyle(GUI.skin.label);
				}
				else
					oStyle = new GUIStyle(obj.m_Style);
				
				GUI.skin.label.fontSize = (GUI.skin.label.fontSize == 0) ? 13 : GUI.skin.label.fontSize;
				oStyle.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_Style.fontSize * obj.m_Factor):(int)(GUI.skin.label.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_Style.fontSize:GUI.skin.label.fontSize;
				GUI.DrawTexture(tempRect, obj.m_ProgressBar.m_Background);
				
				// The foreground width is the percentage of the full width. Example: m_value 40 on
				// a 200-wide bar gives 80. The texture coordinates use the same 0.4 so the image
				// is cropped rather than squeezed.
				obj.m_ProgressBar.m_foregRect = new Rect(tempRect.x, tempRect.y, tempRect.width*(obj.m_ProgressBar.m_value/100f), tempRect.height);
				GUI.DrawTextureWithTexCoords(obj.m_ProgressBar.m_foregRect, obj.m_ProgressBar.m_Foreground, new Rect(0,0, (obj.m_ProgressBar.m_value/100f), 1));
				if(obj.m_ProgressBar.m_showPercentLabel){
					switch(obj.m_ProgressBar.m_PercetLabelPos){
						case UIKProgressBar.m_TypePercentLabelPos.m_Left: obj.m_ProgressBar.m_defaultLabelStyle.alignment = TextAnchor.MiddleLeft; break;
						case UIKProgressBar.m_TypePercentLabelPos.m_Center: obj.m_ProgressBar.m_defaultLabelStyle.alignment = TextAnchor.MiddleCenter; break;
						case UIKProgressBar.m_TypePercentLabelPos.m_Right: obj.m_ProgressBar.m_defaultLabelStyle.alignment = TextAnchor.MiddleRight; break;
					}
					// With a custom style the label uses the object's style, and the alignment set
					// above applies only to the default label style.
					GUI.Label(tempRect, obj.m_ProgressBar.m_PrefixPercentLabel+obj.m_ProgressBar.m_value.ToString()+obj.m_ProgressBar.m_PostfixPercentLabel, (obj.m_UseCustomStyle)?oStyle:obj.m_ProgressBar.m_defaultLabelStyle);
				}
					
			break;
			case UIKObject.m_ObjType.m_Slider:
				switch(obj.m_Slider.m_Type){
					case UIKSlider.m_SliderType.Horizontal:
					if(!obj.m_UseCustomStyle)
						oStyle = new GUIStyle(GUI.skin.horizontalSlider);
					else
						oStyle = new GUIStyle(obj.m_Style);
					// The slider keeps the transform's raw height rather than the computed one.
					tempRect.height = obj.m_Transform.m_Pos.height;
					// An inverted range is collapsed by pulling the minimum down to the maximum
					// before the slider is drawn.
					if(obj.m_Slider.m_Min > obj.m_Slider.m_Max)
						obj.m_Slider.m_Min = obj.m_Slider.m_Max;
					obj.m_Slider.m_Value = GUI.HorizontalSlider(tempRect, obj.m_Slider.m_Value, obj.m_Slider.m_Min, obj.m_Slider.m_Max, oStyle, (obj.m_UseCustomStyle)?obj.m_Slider.m_StyleThumb:GUI.skin.horizontalSliderThumb);
					break;
					
					case UIKSlider.m_SliderType.Vertical:
					if(!obj.m_UseCustomStyle)
						oStyle = new GUIStyle(GUI.skin.verticalSlider);
					else
						oStyle = new GUIStyle(obj.m_Style);
					// Same as the horizontal case, but the raw width is kept instead.
					tempRect.width = obj.m_Transform.m_Pos.width;
					
					if(obj.m_Slider.m_Min > obj.m_Slider.m_Max)
						obj.m_Slider.m_Min = obj.m_Slider.m_Max;
					obj.m_Slider.m_Value = GUI.VerticalSlider(tempRect, obj.m_Slider.m_Value, obj.m_Slider.m_Min, obj.m_Slider.m_Max, oStyle, (obj.m_UseCustomStyle)?obj.m_Slider.m_StyleThumb:GUI.skin.verticalSliderThumb);
					break;
				}
		
			break;
			case UIKObject.m_ObjType.m_Toggle:
				if(!obj.m_UseCustomStyle)
					oStyle = new GUIStyle(GUI.skin.toggle);
				else
					oStyle = new GUIStyle(obj.m_Style);
				
				GUI.skin.toggle.fontSize = (GUI.skin.toggle.fontSize == 0) ? 13 : GUI.skin.toggle.fontSize;
				oStyle.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_Style.fontSize * obj.m_Factor):(int)(GUI.skin.toggle.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_Style.fontSize:GUI.skin.toggle.fontSize;
				obj.m_Toggle.m_Value = GUI.Toggle(tempRect, obj.m_Toggle.m_Value, obj.m_Toggle.m_Text, oStyle);
			break;
		case UIKObject.m_ObjType.m_Scrollbar:
			if(!obj.m_UseCustomStyle)
				oStyle = new GUIStyle(GUI.skin.verticalScrollbar);
			else
				oStyle = new GUIStyle(obj.m_Style);

			// The horizontal bar style is rebuilt from the object's own style or the skin each
			// frame, while the vertical style comes from oStyle.
			obj.m_Scrollbar.m_StyleHorizontal = new GUIStyle((obj.m_UseCustomStyle)?obj.m_Scrollbar.m_StyleHorizontal:GUI.skin.horizontalScrollbar);
			Rect m_scrollView = new Rect(obj.m_Scrollbar.m_screenView);
			m_scrollView.height = (obj.m_Scrollbar.m_screenView.height*obj.m_Factor);
			m_scrollView.width = (obj.m_Scrollbar.m_screenView.width*obj.m_Factor);
			
			Event e = Event.current;
			obj.m_Scrollbar.m_scrollPosition = GUI.BeginScrollView(tempRect, obj.m_Scrollbar.m_scrollPosition, m_scrollView, obj.m_Scrollbar.m_StyleHorizontal, oStyle);
			
			// The nested page is laid out against the unscaled view size, so its objects position
			// themselves relative to the content area and not the screen.
			RenderPage(ref obj.m_Scrollbar.m_Content, (int)obj.m_Scrollbar.m_screenView.width, (int)obj.m_Scrollbar.m_screenView.height);
	
			GUI.EndScrollView();
			// Swipe scrolling applies only while the pointer is over the view.
			if(obj.m_Scrollbar.m_UseSwipe)
				if(tempRect.Contains(Event.current.mousePosition))
				{
					if(e.button == 0 && e.isMouse)
					{
						// Input.mousePosition counts y upward while scroll positions count it
						// downward, hence x is subtracted and y added. A speed of 10 moves the
						// content one unit per unit of mouse travel.
						Vector3 msDir = Input.mousePosition - msPos;
						obj.m_Scrollbar.m_scrollPosition.x -= msDir.x * (obj.m_Scrollbar.m_Speed/10f);
						obj.m_Scrollbar.m_scrollPosition.y += msDir.y * (obj.m_Scrollbar.m_Speed/10f);
						msPos = Input.mousePosition;
					}
					// Resetting the anchor when the button goes down keeps the first drag step
					// from jumping by the distance since the last swipe.
					if(Input.GetKeyDown((KeyCode.Mouse0)))
						msPos = Input.mousePosition;
				}
			break;
		case UIKObject.m_ObjType.m_DropDownList:
			if(!obj.m_UseCustomStyle)
				oStyle = new GUIStyle(GUI.skin.button);
			else
				oStyle = new GUIStyle(obj.m_Style);

			GUI.skin.button.fontSize = (GUI.skin.button.fontSize == 0) ? 13 : GUI.skin.button.fontSize;
			oStyle.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_Style.fontSize * obj.m_Factor):(int)(GUI.skin.button.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_Style.fontSize:GUI.skin.button.fontSize;

			// The button shows the selected item, or a fixed error text when the list is empty,
			// and toggles the list open or closed.
			if(GUI.Button(tempRect, (obj.m_DropDownList.m_Items.Count != 0)?obj.m_DropDownList.m_Items[obj.m_DropDownList.m_Value]:"[uik_error: empty_list]", oStyle))
				obj.m_DropDownList.m_Show = !obj.m_DropDownList.m_Show;
			
			if(obj.m_DropDownList.m_Show){
				// Item height, gap and padding scale with the factor only when auto size is on.
				float iHeight = obj.m_DropDownList.m_ItemHeight*((obj.m_Transform.m_autoSize)?obj.m_Factor:1);
				float iDistance = obj.m_DropDownList.m_ItemDistance*((obj.m_Transform.m_autoSize)?obj.m_Factor:1);
				float iPadding = obj.m_DropDownList.m_Padding*((obj.m_Transform.m_autoSize)?obj.m_Factor:1);
				// Zero font sizes on the item styles are set to 13 in place, the same default as
				// the skin styles above.
				obj.m_DropDownList.m_activeItem.fontSize = (obj.m_DropDownList.m_activeItem.fontSize == 0) ? 13 : obj.m_DropDownList.m_activeItem.fontSize;
				obj.m_DropDownList.m_normalItem.fontSize = (obj.m_DropDownList.m_normalItem.fontSize == 0) ? 13 : obj.m_DropDownList.m_normalItem.fontSize;
				
				GUIStyle nrmlItem =  new GUIStyle((obj.m_UseCustomStyle)?obj.m_DropDownList.m_normalItem:GUI.skin.button);
				GUIStyle actItem =  new GUIStyle((obj.m_UseCustomStyle)?obj.m_DropDownList.m_activeItem:GUI.skin.button);
				nrmlItem.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_DropDownList.m_normalItem.fontSize * obj.m_Factor):(int)(GUI.skin.button.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_DropDownList.m_normalItem.fontSize:GUI.skin.button.fontSize;
				actItem.fontSize = (obj.m_Transform.m_autoSize)?((obj.m_UseCustomStyle)?(int)(obj.m_DropDownList.m_activeItem.fontSize * obj.m_Factor):(int)(GUI.skin.button.fontSize * obj.m_Factor)):(obj.m_UseCustomStyle)?obj.m_DropDownList.m_activeItem.fontSize:GUI.skin.button.fontSize;
				// Background height is all items plus the gaps between them plus padding on both
				// ends. Example: height 30, gap 5, padding 4, three items gives 35 * 3 - 5 + 8 =
				// 108.
				GUI.DrawTexture(new Rect(tempRect.x, tempRect.y+tempRect.height, tempRect.width,(iHeight+iDistance)*obj.m_DropDownList.m_Items.Count-iDistance+(iPadding*2)), obj.m_DropDownList.m_Background);
				
				for(int i = 0; i < obj.m_DropDownList.m_Items.Count; i++){
					string itemName = obj.m_DropDownList.m_Items[i];
					// Item i sits below the button at (gap + height) * i plus the top padding,
					// inset by the padding on both sides. The selected item uses the active style.
					if(GUI.Button(new Rect(tempRect.x+iPadding, tempRect.y+tempRect.height+((iDistance+iHeight)*i)+iPadding, tempRect.width-(iPadding*2), iHeight), itemName,(i==obj.m_DropDownList.m_Value)?actItem:nrmlItem))
					{
						obj.m_DropDownList.m_Value = i;
						obj.m_DropDownList.m_Show = false;
						// The chosen index is passed as the message argument.
						obj.m_DropDownList.m_SendMessage.m_Target.SendMessage(obj.m_DropDownList.m_SendMessage.m_FunctionName, i);
					}
				}
				
			}
			break;
		}
	}

	/// <summary>
	/// Returns the first page with a matching name, or null if none matches.
	/// </summary>
	public UIKPage GetPage(string name){
		foreach(UIKPage uikPage in m_AllPages){
			if(uikPage.m_Name == name)
			    return uikPage;
		}
		return null;
	}
	void OnGUI(){
		if(m_ExecuteInEditMode || Application.isPlaying){
			// When no page is set, the last page in the list is used, or a new empty page if that
			// entry is null.
			if(currentPage == null)
			{
				if(m_AllPages[m_AllPages.Count-1] != null)
					currentPage = m_AllPages[m_AllPages.Count-1];
				else
					currentPage = new UIKPage();
			}
			// The whole screen is the reference size for top-level pages.
			RenderPage(ref currentPage, Screen.width, Screen.height);
		}
	}
	/// <summary>
	/// On quit, currentPage is reset to the last page in the list.
	/// </summary>
	void OnApplicationQuit(){
		if(m_AllPages.Count != 0)
			currentPage = m_AllPages[m_AllPages.Count-1];
	}


}
