using UnityEngine;

/// <summary>
/// Death view: Budge takes this camera to the player's view and pushes it through its Rigidbody,
/// so the view starts where the player fell and drifts from there.
/// </summary>
public class DeathCamScript : MonoBehaviour {
	
	// In the camera's own axes: up and back from the player's view.
	public Vector3 force = new Vector3(0, 40, -80);
	
	private GameObject playerCamera;

	void Start () 
	{
		playerCamera = GameObject.Find("Main Camera");
	}
	
	public void Budge()
	{
		transform.position = playerCamera.transform.position;
		transform.rotation = playerCamera.transform.rotation;
		// Each death starts from rest, so earlier pushes do not add up.
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(transform.TransformDirection(force), ForceMode.Impulse);
	}
}
