/*
 * Sets up the first-person rig. Start finds the weapon bone by path, the player's Main Camera and
 * the rig's camera bone, then spawns the first weapon. LateUpdate copies the camera's rotation
 * onto the camera bone so the arms follow the view.
 */
using UnityEngine;

public class FirstPersonScript : MonoBehaviour {
	
	public GameObject FP_Rig;
	public string weaponBonePath = "camera/rShoulder/rElbow/rWrist/rWeapon";
	
	public Transform cameraBone;
	
	public GameObject[] weaponGOs;
	
	public Transform FPCamera;
	public Transform weaponBone;
	
	// Use this for initialization
	void Start () 
	{
		weaponBone = FP_Rig.transform.Find(weaponBonePath);
		FPCamera = this.gameObject.transform.Find("Main Camera");
		
		if (!FPCamera)
		{
			Debug.LogError("Cannot find Main Camera!");
		}
		
		if (!weaponBone)
		{
			Debug.LogError("Can't find weapon bone.  Check path!");
		}
		
		cameraBone = FP_Rig.transform.Find("camera");
		
		Instantiate(weaponGOs[0],Vector3.zero,Quaternion.identity);
	}
	
	//late update tag
	void LateUpdate()
	{
		cameraBone.transform.rotation = FPCamera.transform.rotation;
	}
	
}
