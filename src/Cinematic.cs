/*
 * Keeps this object on cameraTransform: Start copies the camera's rotation, adds a 270 degree yaw
 * and parents to it, and LateUpdate copies the camera's position after it has moved.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour {
	
	public Transform cameraTransform;
	private Vector3 rotationFix = new Vector3(0,270,0);
	
	
	void Start () 
	{
		if(cameraTransform != null)
		{
			transform.rotation = cameraTransform.rotation;
			transform.Rotate(rotationFix,Space.Self);
			transform.parent = cameraTransform;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void LateUpdate()
	{
		if (cameraTransform != null)
		{
			transform.position = cameraTransform.position;
		}
	}
}
