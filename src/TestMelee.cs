/*
 * A weapon that only forwards Start and Update to BasicWeapon.
 */
using UnityEngine;

public class TestMelee : BasicWeapon {
		
	void Start () 
	{
		base.Start();
	}

	void Update () 
	{
		base.Update();
	}
}
