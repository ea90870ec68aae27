/*
 * Moves the object by direction times speed per second while move is set.
 */
using UnityEngine;

public class MoveLinear : MonoBehaviour {
	
	public float speed;
	public Vector3 direction;
	public bool move;

	void Update () {
		if(move)
		{
			transform.position += (direction * speed) * Time.deltaTime;
		}
	}
}
