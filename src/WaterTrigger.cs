/*
 * A water volume that only inherits Trigger's debug visibility.
 */
using UnityEngine;

public class WaterTrigger : Trigger {

	void Start () 
	{
		base.Start();
	}
	

	void Update () 
	{
	
	}
}
