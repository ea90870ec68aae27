using UnityEngine;

/// MouseLook rotates the transform based on the mouse delta.
/// Minimum and Maximum values can be used to constrain the possible rotation

/// To make an FPS style character:
/// - Create a capsule.
/// - Add the MouseLook script to the capsule.
///   -> Set the mouse look to use MouseX. (You want to only turn character but not tilt it)
/// - Add FPSInputController script to the capsule
///   -> A CharacterMotor and a CharacterController component will be automatically added.

/// - Create a camera. Make the camera a child of the capsule. Reset it's transform.
/// - Add a MouseLook script to the camera.
///   -> Set the mouse look to use MouseY. (You want the camera to tilt up and down like a head. The character already turns.)
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	public bool freezeMouse;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	/// <summary>
	/// Needed only for MouseXAndY, where the body turns on yaw and the child "Main Camera" tilts on
	/// pitch.
	/// </summary>
	Transform cameraTransform;
	float rotationY = 0F;

	void Update ()
	{
		if(!freezeMouse)
		{
		if (axes == RotationAxes.MouseXAndY)
		{
			// Read the mouse input axis
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			// Pitch is accumulated in rotationY rather than read back from euler angles, so
			// clamping to minimumY..maximumY stays correct across the 0/360 wrap.
			rotationY += Input.GetAxisRaw("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);


			transform.localEulerAngles = new Vector3(0, rotationX, 0);
			// Negated because positive mouse Y should look up, which is a negative X rotation.
			cameraTransform.transform.localEulerAngles = new Vector3(-rotationY, 0, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0, Input.GetAxisRaw("Mouse X") * sensitivityX, 0);
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
	   	if (rigidbody)
			rigidbody.freezeRotation = true;
		// Finds only a direct child named "Main Camera"; without one, MouseXAndY mode throws in
		// Update.
		cameraTransform = transform.Find("Main Camera");
	}
}
