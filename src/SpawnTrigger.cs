/*
 * A trigger volume that ends the level when the player enters after the GameController marks the
 * level complete.
 */
using UnityEngine;

public class SpawnTrigger : Trigger {

	GameObject GC;
	GameController GCScript;
	
	void Start()
	{
		base.Start();
		GC = GameObject.Find("GameController");
		GCScript = GC.GetComponent<GameController>();
	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		// Entering before completion does nothing, and it is only rechecked on a new entry.
		if(otherObject.gameObject.tag == "Player" && GCScript.levelComplete == true)
		{
			StartCoroutine(GCScript.EndLevel());
		}
	}
}
