/*
 * A trigger volume whose renderer is shown only while debug is set at Start.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {
	
	public bool debug;
	
	public void Start()
	{
		if(!debug)
		renderer.enabled = false;
		else
		renderer.enabled = true;
	}
	
	public void Update()
	{
		
	}
	
}
