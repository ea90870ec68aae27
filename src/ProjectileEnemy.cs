using UnityEngine;

/// <summary>
/// Switches to attacking on any frame its health drops.
/// </summary>
public class ProjectileEnemy : BasicEnemy {

	
	
	private float previousHealth;
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		
		base.Update();
		
		if(health < previousHealth)
		{
			enemyState = EnemyStates.Attacking;
		}
		// Starts at 0, so the first frame never counts as a hit.
		previousHealth = health;
		

	}
}
