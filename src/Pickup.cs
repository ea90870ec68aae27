/*
 * Holds the data a collector reads on contact: item type, amount and sound.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	
	public int collectibleType;
	public int amtToGive;
	public bool collectible = true;
	public AudioClip pickupSound;
	

	void Start () {
	
	}
	
	void Update () {
	
	}
}
