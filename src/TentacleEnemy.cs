using UnityEngine;

/// <summary>
/// Enters attack state whenever its health drops between frames.
/// </summary>
public class TentacleEnemy : BasicEnemy {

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
		previousHealth = health;
		

	}
}
