/*
 * Spins the object about rotateAxis in local space at speed degrees per second while rotate is
 * set.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public Vector3 rotateAxis;
	public float speed;
	public bool rotate;

	void Start () {
	
	}
	

	void Update () {
		if(rotate)
		{
			transform.Rotate(rotateAxis,speed * Time.deltaTime,Space.Self);
		}

	}
}
