/*
 * Draws a full-screen background texture on this object's camera and advances through
 * backgroundTex by frames of the LongCinematic found on "_Controller".
 */
using UnityEngine;

public class UseBackground : MonoBehaviour {
	
	public Texture2D[] backgroundTex;
	
	public int texToUse;
	public int activeTex;
	public float[] frameToSwitch;
	
	GameObject controller;
	
	private LongCinematic longCinematicScript;
	private bool isLongCinematic;
		
	void Start () 
	{
		controller = GameObject.Find("_Controller");
		
		if(controller == null)
		{
			Debug.LogWarning("Can't find controller, Turning off LongCinematic");
			isLongCinematic = false;
		}
		else
		{
			longCinematicScript = controller.GetComponent<LongCinematic>();
			if(longCinematicScript == null)
			Debug.LogError("Can't find cinematic script on controller!");
			else
				isLongCinematic = true;
		}
	
	}
	
	void Update () 
	{
		// Advances at most one texture per frame and stops at the last. frameToSwitch[i] is the
		// frame for leaving texture i; with switches at 48 and 120, texture 1 shows from 2 seconds
		// at 24 fps.
		if(isLongCinematic && activeTex < backgroundTex.Length -1 && longCinematicScript.supposedFrame > frameToSwitch[activeTex])
		{
			activeTex += 1;
			print(activeTex);
		}
		texToUse = activeTex;
	
	}
	
	void OnGUI()
	{
		// Drawn only while this object's camera is the one enabled by camera selection.
		if(this.camera.enabled)
		GUI.DrawTexture(new Rect(0 ,-1,Screen.width, Screen.height), backgroundTex[texToUse], ScaleMode.StretchToFill, true, 0.0f);
	}
}
