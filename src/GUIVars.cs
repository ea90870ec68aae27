/*
 * Copies the screen size each frame into fields that subclasses read.
 */
using UnityEngine;

public class GUIVars : MonoBehaviour {
	
	protected float sWidth;
	protected float sHeight;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		sWidth = Screen.width;
		sHeight = Screen.height;
	}
}
