/*
 * Drives the player's melee weapon. Start snaps it onto the first-person rig's weapon bone, and
 * Update starts a swing while Fire1 is held, the cooldown has run out and the player is alive.
 * Attack then waits until the hit frame and raycasts from the camera, calling
 * BasicEnemy.ApplyDamage on Enemy-tagged hits.
 */
using UnityEngine;
using System.Collections;

public class BasicWeapon : MonoBehaviour {
	
	public float damage;
	public float attackRange;
	public float attackCooldown = 1;
	
	private float attackCooldownTimer;
	
	private RaycastHit meleeAttackHit;
	
	public GameObject weaponGO;
	public GameObject[] hitEffect;
	
	private AudioSource weaponSound;
	
	public float minSwingPitch = 1.25f;
	public float maxSwingPitch = 1.5f;
	
	private Vector3 forward;
	
	private FirstPersonScript FPScript;
	
	private GameObject P;
	
	public float hitFrame;
	public float frameRate = 24;
	
	private float attackDelay;
	
	private PlayerStats PStats;

	// Use this for initialization
	public void Start () 
	{
		if (frameRate != 0)
		{
			// Seconds from swing start to the hit check: hitFrame 12 at 24 fps gives 0.5 seconds.
			attackDelay = hitFrame/frameRate;
		}
		
		P = GameObject.FindGameObjectWithTag("Player");
	
		PStats = P.GetComponent<PlayerStats>();
		
		FPScript = P.GetComponent<FirstPersonScript>();
		
		weaponSound = GetComponent<AudioSource>();
		
		transform.position = FPScript.weaponBone.transform.position;
		transform.rotation = FPScript.weaponBone.transform.rotation;
		// FirstPersonScript.Start assigns weaponBone before it instantiates this weapon.
		transform.parent = FPScript.weaponBone;
		
		FPScript.FP_Rig.animation.Play("idle");
	}
	
	// Update is called once per frame
	public void Update () 
	{
		forward = FPScript.FPCamera.TransformDirection(Vector3.forward);
		
		attackCooldownTimer -= Time.deltaTime;
		
		if (attackCooldownTimer < 0 && PStats.bAlive)
		{
			FPScript.FP_Rig.animation.CrossFade("idle", 0.1f);
			if (Input.GetButton("Fire1"))
			{
				StartCoroutine(Attack());
			}
		}
	}
	
	IEnumerator Attack()
	{
		// Set before the wait so Update can't start another swing during it.
		attackCooldownTimer = attackCooldown;
		int hitType = 0;
		FPScript.FP_Rig.animation.CrossFade("attack", 0.3f);
		weaponSound.Play();
		weaponSound.pitch = Random.Range(minSwingPitch, maxSwingPitch);
		
		yield return new WaitForSeconds(attackDelay);
		
		// forward keeps updating during the delay, so the ray uses the aim at hit time.
		if (Physics.Raycast(FPScript.FPCamera.transform.position, forward, out meleeAttackHit, attackRange))
		{
			if (meleeAttackHit.collider.tag == "Enemy")
			{
				hitType = 1;
				BasicEnemy BEScript = meleeAttackHit.collider.GetComponent<BasicEnemy>();
				BEScript.ApplyDamage(damage);
			}
			
			// Index 0 is for any surface and 1 for enemies, so hitEffect needs both; the effect's
			// up axis is turned to the surface normal.
			Instantiate(hitEffect[hitType], meleeAttackHit.point, Quaternion.FromToRotation(Vector3.up, meleeAttackHit.normal));
		}
	}
}
