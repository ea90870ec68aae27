/*
 * Handles character-controller hits on objects tagged pickup. It adds the Pickup's amount to the
 * PlayerStats on this object, plays the Pickup's sound, and destroys the hit object.
 */
using UnityEngine;

public class PickupItem : MonoBehaviour {
	
	private PlayerStats PStats;
	private AudioSource audioSource;

	void Start () 
	{
		PStats = this.gameObject.GetComponent<PlayerStats>();
		audioSource = this.gameObject.GetComponent<AudioSource>();
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.gameObject.tag == "pickup")
		{
			Pickup targetPickup = hit.gameObject.GetComponent<Pickup>();
			// collectibleType is used as an index into PlayerStats.itemsAmount, so it must be
			// below that array's length.
			PStats.GiveItem(targetPickup.collectibleType, targetPickup.amtToGive);
			audioSource.PlayOneShot(targetPickup.pickupSound);
			Destroy(hit.gameObject);
		}

		if(hit.gameObject.tag == "enemyProjectile")
		{
		}
	}
}
