/*
 * A projectile that gets one forward impulse at Start, flies without gravity until
 * timeUntilGravity, and explodes after lifeTime. It also explodes on hitting the player or an
 * object tagged world.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour {

	public float power;
	public float timeUntilGravity = 2.0f;
	public float lifeTime = 10.0f;
	public bool destroyOnContact = true;
	public float damage = 5.0f;
	private float TimeAlive;
	public GameObject explosionGO;

	// Use this for initialization
	void Start () {
		// Applied once; its speed then depends on the rigidbody's mass.
		rigidbody.AddForce(transform.forward * power, ForceMode.Impulse);
	
	}
	
	// Update is called once per frame
	void Update () {
	
		TimeAlive += Time.deltaTime;
		
		if(TimeAlive > timeUntilGravity)
		{
			// Set every frame after the limit, with the same result each time.
			rigidbody.useGravity = true;
		}
		
		if(TimeAlive > lifeTime)
		{
			Instantiate(explosionGO, transform.position, Quaternion.identity);
			Destroy(this.gameObject);
		}
		
	}
	
	void OnCollisionEnter(Collision otherObject)
	{
		if(otherObject.gameObject.tag == "Player")
		{
			// The player object must carry PlayerStats on the hit collider's object.
			PlayerStats pStats = otherObject.collider.GetComponent<PlayerStats>();
			
			if(pStats.bAlive)
			{
				pStats.ApplyDamage(damage);
				print("Damaged Player!");
			}
			
			// Destroyed on any player hit, alive or not.
			DestroyProjectile();
	
		}
		if(otherObject.gameObject.tag == "world")
		{
				DestroyProjectile();
		}
	}
	
	private void DestroyProjectile()
	{
		Instantiate(explosionGO, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
