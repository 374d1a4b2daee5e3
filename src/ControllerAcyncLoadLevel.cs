/*
 * Loads the scene named LevelName in the background and shows its progress on the LoadBar progress
 * bar of page 1 of the UIKit menu on this object.
 */
using UnityEngine;
using System.Collections;

public class ControllerAcyncLoadLevel : MonoBehaviour {

	public string LevelName = string.Empty;
	
	private UIKit menu;
	private UIKProgressBar LoadBar;

	public AsyncOperation asyncLoadLevel;

	void Start () {
		menu = gameObject.GetComponent<UIKit>();
		LoadBar = (UIKProgressBar) menu.GetPage("1").GetObject("LoadBar").GetPropertyWithType(UIKObject.m_ObjType.m_ProgressBar);
		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel()
	{
        asyncLoadLevel = Application.LoadLevelAsync(LevelName);
        while (!asyncLoadLevel.isDone)
		{
			// Progress 0.45 shows as 45.
			LoadBar.m_value = (int) (asyncLoadLevel.progress * 100);
			yield return null;
		}
		yield return asyncLoadLevel;
	}
}
