/*
 * Tracks the player's health, items, water state and respawn point. Update applies landing, water
 * and debug damage, starts KillPlayer on death or falling below killDepth, and marks the level
 * complete when item 0 reaches cannonPartsCount. Damage from ApplyDamage is limited by a cooldown.
 * KillPlayer switches the GameGUI and GameController to their death state, waits deathStateLength,
 * then respawns at the last checkpoint and takes part of each item count.
 */
using UnityEngine;
using System.Collections;

public class PlayerStats : MonoBehaviour {

	public enum Weapons
	{
		TestMelee,
		TestGun,
	};
	
	public Weapons currentWeapon;
	
	public float health = 100;
	public float maxHealth = 100;
	public float minHealth = 0;
	public float waterDamage = 10;
	public float killDepth = -1024;
	public float deathStateLength = 5.0f;
	public float deathStateRatio = 0.5f;
	public Color fogNewColor;
	public Color fogWaterColor;
	private Color fogStartColor;
	public float fogNewDensity;
	public float fogWaterDensity;
	private float fogStartDensity;
	
	public float ySpeed;
	private Vector3 lastFramePosition;
	
	public Vector3 startPos;
	private Vector3 respawnPos;
	
	/// <summary>
	/// itemsAmount is created in Start with one slot per name here; slot 0 counts the parts checked
	/// against cannonPartsCount.
	/// </summary>
	public string[] items = new string[] {"Escape Resource"};
	public int[] itemsAmount;
	public bool bInWater = false;
	
	private GameGUI GameGUIScript;
	private GameController GCScript;
	private GameObject GC;
	private GameObject deathCam;
	private DeathCamScript deathCamScript;
	
	public int cannonPartsCount;
	
	public bool bAlive = true;
	
	public AudioClip painSound;
	public AudioClip fallSound;
	public AudioClip deathSound;
	public AudioClip pickupSound;
	private AudioSource pAudioSource;
	
	/// <summary>
	/// ApplyDamage accepts a hit only after this many seconds, so the default waterDamage of 10
	/// takes roughly 50 health per second.
	/// </summary>
	private float damageCooldown = 0.2f;
	private float damageCooldownCounter;
	
	private CharacterController pCharControl;
	
	//falling
	
	public float minFallTime = 1.0f;
	public float maxFallTime = 2.0f;
	public float fallDamage = 100;
	
	private float timeSinceTouchingGround;
	private bool touchingGroundPreviousFrame = false;
	
	void Awake () 
	{
		// Set in Awake so respawnPos has a value before any checkpoint is reached.
		startPos = this.transform.position;
		respawnPos = startPos;
	}
	

	void Start() 
	{
		GC = GameObject.Find("GameController");
		if(GC != null)
		{
			GameGUIScript = GC.GetComponent<GameGUI>();
			GCScript = GC.GetComponent<GameController>();
		}
		
		else
		{
			Debug.LogError("Can't find Game Controller!");
		}
		
		deathCam = GameObject.Find("DeathCam");
		deathCamScript = deathCam.GetComponent<DeathCamScript>();
		
		if(deathCamScript == null)
		{
			Debug.LogError("Can't find deathCamScript!");
		}
		
		pAudioSource = this.GetComponent<AudioSource>();
		
		pCharControl = gameObject.GetComponent<CharacterController>();
		
		itemsAmount = new int[items.Length];
		


		// The starting fog is stored so leaving water can restore it.
		fogStartColor = RenderSettings.fogColor;
		fogStartDensity = RenderSettings.fogDensity;

	}

	void Update ()
	{
		// Debug key for dying at once; the hit still passes the damage cooldown.
		if(Input.GetKeyDown("k"))
			ApplyDamage(maxHealth);
		
		damageCooldownCounter -= Time.deltaTime;
		
		// Air time only grows here and is reset only by ApplyFallDamage on landing.
		if(!pCharControl.isGrounded)
			timeSinceTouchingGround += Time.deltaTime;
		
		// Measured per second, so the -4 threshold in ApplyFallDamage holds at any frame rate.
		ySpeed = (transform.position.y - lastFramePosition.y) / Time.deltaTime;
		
		// True only on the frame the controller goes from airborne to grounded.
		if(!touchingGroundPreviousFrame && touchingGroundPreviousFrame != pCharControl.isGrounded)
		{
			ApplyFallDamage();
		}
		
		if(bInWater)
		{
			ApplyDamage(waterDamage);
		}
		
		if(transform.position.y < killDepth && bAlive)
		{
			// StartCoroutine runs KillPlayer up to its first yield at once, so bAlive is already
			// false for the health check below and only one death sequence starts.
			StartCoroutine("KillPlayer");
			
		}
		
		if(health <= 0 && bAlive)
		{
			StartCoroutine("KillPlayer");
		}

		// The clamp comes after the death check, so health below zero is still seen first.
		health = Mathf.Clamp(health, minHealth, maxHealth);
		lastFramePosition = transform.position;
		
		if(itemsAmount[0] >= cannonPartsCount)
		{
			GCScript.levelComplete = true;
		}
		
		
			// Stored last, so on the next frame the landing check compares against this frame's
			// grounded state.
			touchingGroundPreviousFrame = pCharControl.isGrounded;
	}

	
	void OnTriggerEnter(Collider otherObject)
	{
		if(otherObject.gameObject.tag == "dangerwater")
		{
			print("entered water");
			ChangeFog(fogWaterColor, fogWaterDensity);
			bInWater = true;
		}
		
		if(otherObject.gameObject.tag == "attackpoint")
		{
			TentacleHit();
		}
		
		if(otherObject.gameObject.tag == "checkpoint")
		{
			// The newest checkpoint entered becomes the respawn point, even an earlier one.
			respawnPos = otherObject.transform.position;
		}
		
		if(otherObject.gameObject.tag == "pickup")
		{
			// Trigger pickups always add one to slot 0, whatever their Pickup settings.
			itemsAmount[0] += 1;
			pAudioSource.PlayOneShot(pickupSound);
			Destroy(otherObject.gameObject);
	
		}
	}
	
	void OnTriggerExit(Collider otherObject)
	{
		if(otherObject.gameObject.tag == "dangerwater")
		{
			print("exited water");
			ChangeFog(fogStartColor, fogStartDensity);
			bInWater = false;
		}
		
	}
	
	
	public void ApplyDamage(float dam)
	{
		if(bAlive && damageCooldownCounter < 0)
		{
			health -= dam;
			pAudioSource.PlayOneShot(painSound);
			damageCooldownCounter = damageCooldown;
		}
		
		
	}
	
	public void GiveItem(int type, int amount)
	{
		// type indexes itemsAmount, so it must be below items.Length.
		itemsAmount[type] += amount;
	}
	
	
	IEnumerator KillPlayer()
	{
		Debug.Log("Player killed");
		bAlive = false;
		pAudioSource.PlayOneShot(deathSound);
		GameGUIScript.guiState = GameGUI.GUIStates.Death;
		GameGUIScript.StartCoroutine("FadeScreen");
		GCScript.SelectCamera(3);
		// The short wait lets a frame pass after the camera switch before the death camera is
		// moved.
		yield return new WaitForSeconds(0.0001f);
		deathCamScript.Budge();
		
		yield return new WaitForSeconds(deathStateLength);
		this.transform.position = respawnPos;
		ResetAttribs();
		// Removes 10% of each count, truncated: 25 loses 2, while 7 loses nothing.
		TakeItems(0.1f);
		
		
		
	}
	public void ApplyFallDamage()
	{
		print("Assume fallen for " + timeSinceTouchingGround);
		print(ySpeed);
		// Example: with fall times 1 and 2, landing after 1.5 seconds while falling faster than 4
		// units per second gives ratio 0.5 and takes 50 health. The damage is subtracted directly,
		// bypassing the cooldown.
		if(timeSinceTouchingGround > minFallTime && ySpeed < -4.0f)
		{
			float fallRatio = Mathf.InverseLerp(minFallTime, maxFallTime, timeSinceTouchingGround);
			health -= fallDamage * fallRatio;
			pAudioSource.PlayOneShot(fallSound);
		}
		timeSinceTouchingGround = 0;
	}
	
	public void ResetAttribs()
	{
		GCScript.SelectCamera(0);
		GameGUIScript.guiState = GameGUI.GUIStates.Game;
		GameGUIScript.screenAlpha = 0.0f;
		health = 100;
		bInWater = false;
		bAlive = true;
	}
	
	public void TakeItems(float percentToTake)
	{
		for(int i=0; i<itemsAmount.Length; i++)
		{
			float amountToTake = itemsAmount[i] * percentToTake;

			
			itemsAmount[i] -= (int)amountToTake;
		}
	}
	
	public void ChangeFog(Color color, float density)
	{
		RenderSettings.fogColor = color;
		RenderSettings.fogDensity = density;
	}
	
	public void TentacleHit()
	{
		ApplyDamage(10);
	}
}
