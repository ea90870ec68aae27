/*
 * Shows the title screen full size. An invisible bottom-left button loads level 1 and a
 * bottom-right button quits.
 */
using UnityEngine;

public class MainMenuGUIScript : GUIVars {
	
	
	public Texture2D TitleText;
	
	public GUIStyle mStyle;
	
	// Use this for initialization
	void Start () {
		
	// Resets time scale to 1 so time-based code runs at normal speed here.
	Time.timeScale = 1.0f;
		
		
	}
	
	void OnGUI()
	{

		Screen.showCursor = true;
		
		if(!TitleText)
		{
			Debug.LogError("Assign a title texture!");
			return;	
		}
		// The texture and both buttons are sized from the inherited sWidth and sHeight.
		GUI.DrawTexture(new Rect(0,0, sWidth, sHeight), TitleText);
		
		if(GUI.Button(new Rect(0, sHeight * 0.75f, sWidth * 0.25f, sHeight * 0.25f) ," " ,mStyle))
		{
		Application.LoadLevel(1);	
		}
		
		if(GUI.Button(new Rect(sWidth * 0.75f, sHeight * 0.75f, sWidth * 0.25f, sHeight * 0.25f) ," " ,mStyle))
		{
			Application.Quit();	
		}
	}
}
