/*
 * Draws the HUD and pause menu by guiState and lays a full-screen texture over everything at
 * screenAlpha, which the fade coroutines animate. Game shows health and item counts and hides the
 * cursor. Cinematic and Death freeze mouse look and pick the overlay texture, and EscapeMenu
 * pauses time. GameController sets guiState, screenTex and FadeOut, and reads screenAlpha for its
 * volume.
 */
using UnityEngine;
using System.Collections;

public class GameGUI : GUIVars {
	
	public enum GUIStates {EscapeMenu, Cinematic, Game, Inventory, Death}
	
	private PlayerStats PStats;
	
	public GUIStyle customStyle;
	
	public float LabelHeight = 26;
	public float LabelLength = 125;
	public float healthLabelWidth = 128;
	
	private GameObject P;
	private MouseLook mLook;
	
	//textures
	public Texture2D whiteTex;
	public Texture2D blackTex;
	public Texture2D waterTex;
	
	public Texture2D screenTex;
	
	private GameObject cameraGO;
	
	public float screenAlpha;
	
	public float fadeInLength = 4;
	public float fadeOutLength = 4;
	public float outroLength;
	
	//GUI Handles
	public GUIStates guiState = GUIStates.Game;
	
	// Use this for initialization
	void  Start () 
	{
		screenTex = blackTex;
		
		// The screen starts fully black and clears over fadeInLength.
		StartCoroutine("FadeIn");
		//find players
		P = GameObject.FindGameObjectWithTag("Player");
		cameraGO = GameObject.Find("Main Camera");
		PStats = P.GetComponent<PlayerStats>();
		
		if (!PStats)
		{
			Debug.LogError("No PlayerStats Script on Player!");
		}
		
		mLook = P.GetComponent<MouseLook>();
	}

	
	void OnGUI () 
	{
		if (guiState == GUIStates.Game)
		{

			mLook.freezeMouse = false;
			
			
			
			Screen.showCursor = false;
			
			// F0 rounds health to a whole number.
			GUI.Label(new Rect(10, sHeight-40, healthLabelWidth, 64), "Health: " + PStats.health.ToString("F0"), customStyle);
			
			for (int i=0; i < PStats.items.Length; i++)
				{
					ItemLabel(PStats.items[i], PStats.itemsAmount[i],  i);
				}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				guiState = GUIStates.EscapeMenu;
			}
		}
	
		if (guiState == GUIStates.Cinematic || guiState == GUIStates.Death)
		{
			screenTex = blackTex;
			// Clears any pause left by EscapeMenu.
			Time.timeScale = 1;
			Screen.showCursor = false;
			mLook.freezeMouse = true;
			if (guiState == GUIStates.Death && PStats.bInWater)
			{
				screenTex = waterTex;
			}
			
		}
		
		
		//escape menu
		if (guiState == GUIStates.EscapeMenu)
		{
			mLook.freezeMouse = true;

			// A zero time scale makes Time.deltaTime zero, so fades and cooldowns stall while
			// paused.
			Time.timeScale = 0;
			Screen.showCursor = true;
			
			if (GUI.Button(new Rect(10, 10, 350, 35), "Return To Game", customStyle))
			{
				ReturnToGame();
			}
			
			if (GUI.Button(new Rect(10, 45, 350, 35), "Main Menu", customStyle))
			{
				Application.LoadLevel(0);
			}
			
			if (GUI.Button(new Rect(10, 80, 350, 35), "Quit", customStyle))
			{
				Application.Quit();
			}
			GUI.Label(new Rect(sWidth*0.5f-125, sHeight*0.5f, 250, 35), "Paused", customStyle);
		}
		
		// Drawn in every state; clamping keeps the alpha within 0 to 1 whatever set it.
		screenAlpha = Mathf.Clamp(screenAlpha,0,1);
		GUI.color = new Color (1,1,1,screenAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),screenTex,ScaleMode.StretchToFill);
		
		
	}
	
	void ItemLabel(string itemName, int itemAmount, int i)
	{
		// Labels form a right-aligned column with row i at y = 10 + LabelHeight*i, so item 2 sits
		// at 62 with height 26; every item shows cannonPartsCount as its total.
		GUI.Label(new Rect(sWidth - (LabelLength + 10), 10 + LabelHeight*i, LabelLength, LabelHeight), itemName + ": " + itemAmount + "/" + PStats.cannonPartsCount, customStyle);
	}
	
	void ReturnToGame()
	{
		guiState = GUIStates.Game;
		Time.timeScale = 1;
	}
	
	//screen effects
	
	IEnumerator FadeScreen()
	{
		float time = 0;
		// Alpha rises from 0 to 1 over deathStateLength scaled by deathStateRatio.
		float fadeLength = PStats.deathStateLength * PStats.deathStateRatio;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			screenAlpha = Mathf.InverseLerp(0,fadeLength,time);
			yield return 0;
		}
		yield return 0;
	}
	
	IEnumerator FadeIn()
	{
		float time = 0;
		while (time < fadeInLength)
		{
			time += Time.deltaTime;
			// Reversed bounds run alpha from 1 down to 0: with fadeInLength 4, time 1 gives 0.75.
			screenAlpha = Mathf.InverseLerp(fadeInLength,0,time);
			yield return 0;
		}
		
		yield return 0;
	}
	
	IEnumerator FadeOut()
	{
		// The delay leaves the last fadeOutLength seconds of outroLength for the fade.
		yield return new WaitForSeconds (outroLength - fadeOutLength);
		float time = 0;
		float fadeLength = fadeOutLength;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			screenAlpha = Mathf.InverseLerp(0,fadeLength,time);
			yield return 0;
		}
		yield return 0;
	}
}
