/*
 * Runs one enemy's loop each frame. It periodically probes overlap spheres for a Player-tagged
 * collider to choose Idle, Alert or Attacking, and plays that state's animation. When attacking
 * with the cooldown expired, it either raycasts a melee hit or fires projectiles in volleys.
 * CheckTrigger both tests a sphere and reschedules the next probe, and both attack methods reset
 * the shared attack cooldown. Damage arrives through ApplyDamage, and Update calls Kill once
 * health drops below zero.
 */
using UnityEngine;
using System.Collections;

public class BasicEnemy : MonoBehaviour {
	
	public enum EnemyStates {Idle, Alert, Attacking};
	/// <summary>
	/// Random 0.1 to 1 second added to the idle probe period, so enemies started together drift
	/// apart in when they probe.
	/// </summary>
	private float idleCheckOffset;
	
	public float attackRadius = 16;
	public float alertRadius = 128;
	
	public bool projectileEnemy;
	
	/// <summary>
	/// Period for the current state, chosen each Update before the probe; the timer below counts
	/// down from it.
	/// </summary>
	private float triggerCheckCooldown;
	private float triggerCheckCooldownTimer;
	public float idleTriggerCheckCooldown = 2;
	public float alertTriggerCheckCooldown = 1;
	public float attackTriggerCheckCooldown = .5f;
	
	private float attackCooldownTimer;
	public float attackCooldown = 1;
	
	private RaycastHit meleeAttackHit;
	private float attackDelay;
	private Vector3 forward;
	private AudioSource audioSource;
	public AudioClip audioIdle, audioAlert, audioPain;
	
	public GameObject deathGO;
	public GameObject projectileGO;
	public float attackHeight = 32;
	public float damage = 25;
	public float accuracyModifier;
	public float attackDelayFrames = 12;
	public float frameRate = 24;
	
	public float health = 30;
	private bool alive = true;
	
	public int minVolley = 2;
	public int maxVolley = 6;
	/// <summary>
	/// Shots left in the current volley; it starts at 0, so the first projectile attack only
	/// refills it and fires nothing.
	/// </summary>
	private int volleyCount;
	/// <summary>
	/// Places the attack sphere this many attackRadius lengths ahead of the enemy; 0 centres it on
	/// the enemy.
	/// </summary>
	public float forwardNullifier = 1;
	
	private Transform headTransform;
	private GameObject P;
	
	public EnemyStates enemyState;
	private EnemyStates previousFrameState;
	
	

	// Use this for initialization
	public void Start () 
	{
		idleCheckOffset = Random.Range(0.1f,1);
		P = GameObject.FindGameObjectWithTag("Player");
		if (projectileEnemy)
		{
			// ProjectileAttack aims and spawns from this transform, so projectile enemies need
			// this child path.
			headTransform = gameObject.transform.Find("headRoot/headCentre");
			print (headTransform);
		}
		
		if (frameRate != 0)
		{
			attackDelay = attackDelayFrames/frameRate;
		}
		
		audioSource = GetComponent<AudioSource>();
		
		if (!projectileEnemy)
		{
			// Starts the idle loop at a random point so melee enemies don't animate in lockstep.
			animation["idle"].time = Random.Range(0f,animation["idle"].length);
		}
		
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Destroy takes effect at the end of the frame, so the rest of this Update still runs
		// after Kill.
		if (health < 0) {Kill();}
		
		triggerCheckCooldownTimer -= Time.deltaTime;
		attackCooldownTimer -= Time.deltaTime;
		
		forward = transform.TransformDirection(Vector3.forward);
		
		if (enemyState == EnemyStates.Idle) 
		{
			triggerCheckCooldown = idleTriggerCheckCooldown + idleCheckOffset;
		}
		
		else if (enemyState == EnemyStates.Alert) 
		{
			triggerCheckCooldown = alertTriggerCheckCooldown;
		}
		
		else if (enemyState == EnemyStates.Attacking) 
		{
			triggerCheckCooldown = attackTriggerCheckCooldown;
		}
		
		// The state only changes here. With idleTriggerCheckCooldown 2 and an offset of 0.5, an
		// idle enemy probes every 2.5 seconds, because CheckTrigger resets the timer.
		if (triggerCheckCooldownTimer < 0)
		{

			// The attack sphere is tried first: with forwardNullifier 1 and attackRadius 16 it is
			// centred 16 units ahead, so its back edge just reaches the enemy. The larger alert
			// sphere around the enemy is tried only on a miss.
			if (CheckTrigger(transform.position + forward*forwardNullifier*attackRadius, transform.rotation, attackRadius))
			{
				enemyState = EnemyStates.Attacking;
			}
			else if(CheckTrigger(transform.position, transform.rotation, alertRadius))
			{
				enemyState = EnemyStates.Alert;
			}
			else
			{
				enemyState = EnemyStates.Idle;
			}
		}
		
		//debug voodoo
		
		if (enemyState == EnemyStates.Idle) 
		{
			Debug.DrawRay(transform.position + (Vector3.up*attackHeight),forward*alertRadius,Color.green);
			animation.CrossFade("idle", .5f);
		}
		else if (enemyState == EnemyStates.Alert) 
		{
			Debug.DrawRay(transform.position + (Vector3.up*attackHeight),forward*alertRadius,Color.yellow);
			animation.CrossFade("alert", .3f);
		}
		else if (enemyState == EnemyStates.Attacking) 
		{
			Debug.DrawRay(transform.position + (forward*attackRadius) + (Vector3.up*attackHeight),forward*attackRadius,Color.red);
			animation.CrossFade("attack", .1f);
		}
		
		// The attack cooldown is separate from the probe period, so an enemy can attack several
		// times between probes.
		if (enemyState == EnemyStates.Attacking && attackCooldownTimer < 0) 
		{
			if (!projectileEnemy)
			{
				MeleeAttack();
			}
			else
			{
				ProjectileAttack();
			}
		}
		
		
		
		previousFrameState = enemyState;
	}
	
	public bool CheckTrigger(Vector3 pos, Quaternion rot, float rad)
	{
		// Can be called twice in one probe; both calls set the same value.
		triggerCheckCooldownTimer = triggerCheckCooldown;
		Collider[] hitColliders = Physics.OverlapSphere(pos,rad);
		int i = 0;
		while (i< hitColliders.Length)
		{
			if (hitColliders[i].tag == "Player")
			{
				return true;
			}
			
			i++;
		}
		return false;
	}
	
	public void MeleeAttack()
	{
		// The cooldown and the sound start even when the swing misses.
		attackCooldownTimer = attackCooldown;
		StartCoroutine (PlaySound());
		// The ray starts attackHeight above the pivot and reaches attackRadius; only the first
		// collider hit counts, so anything in front shields the player.
		if (alive == true && Physics.Raycast(transform.position + (Vector3.up*attackHeight), forward, out meleeAttackHit, attackRadius) && meleeAttackHit.collider.tag == "Player")
		{
			PlayerStats PlayerStatsScript = meleeAttackHit.collider.GetComponent<PlayerStats>();
			PlayerStatsScript.ApplyDamage(damage);
		}
	}
	
	public void ProjectileAttack()
	{
		// Each axis gets its own factor in [1-a, 1+a]; with accuracyModifier 0.1 the aim
		// components are scaled by 0.9 to 1.1.
		Vector3 mod = new Vector3(Random.Range(1-accuracyModifier,1+accuracyModifier),Random.Range(1-accuracyModifier,1+accuracyModifier),Random.Range(1-accuracyModifier,1+accuracyModifier));
		
		attackCooldownTimer = attackCooldown;
		
		Vector3 toPlayer = P.transform.position - headTransform.position;
		
		float magnitude = Mathf.Sqrt(toPlayer.x * toPlayer.x + toPlayer.y * toPlayer.y + toPlayer.z * toPlayer.z);
		
		Vector3 normalised = new Vector3(toPlayer.x/magnitude, toPlayer.y/magnitude, toPlayer.z/magnitude);
	
		Vector3 scattered = new Vector3(normalised.x * mod.x, normalised.y * mod.y, normalised.z * mod.z);
		
		RaycastHit rayHit;
		
		if (volleyCount > 0)
		{
			// Line of sight is tested along the unscattered direction; if it is blocked, nothing
			// fires and the volley count waits for the next cooldown.
			if (Physics.Raycast(headTransform.position,normalised,out rayHit,float.PositiveInfinity) && rayHit.collider.tag == "Player")
			{
				Instantiate(projectileGO, headTransform.position, Quaternion.LookRotation(scattered));
				volleyCount --;
			}
		}
		else
		{
			// Unity's integer Random.Range excludes the maximum, so the defaults give 2 to 5
			// shots. Alert pauses attacks until a later probe finds the player in attack range.
			volleyCount = Random.Range(minVolley,maxVolley);
			enemyState = EnemyStates.Alert;
		}
	}
	
	public void ApplyDamage(float dam)
	{
		health -= dam;
	}
	
	public void Kill()
	{
		// Without a death prefab the enemy stays alive, and this error repeats every frame while
		// health stays below zero.
		if (!deathGO)
		{
			Debug.LogError("No CorpseGO!");
		}
		else
		{
			Instantiate(deathGO, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
	
	IEnumerator PlaySound( )
	{
		yield return new WaitForSeconds(0);
		// Always plays the alert clip, and doesn't restart a clip already playing.
		audioSource.clip = audioAlert;
		if (!audioSource.isPlaying)
			audioSource.Play ();
	}
}
