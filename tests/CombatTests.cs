/*
 * Plays level 2 through Play with scripted commands and checks combat: mouse look, the weapon's
 * swing and its delayed hits, enemy states by distance, projectiles, and damage to the player.
 * Each test begins with Play.Start and goes on with Play.Then calls, which carry on the same
 * world, so the order of calls within a test matters. The strings they return hold what the game
 * printed, and the tests search them for sound, animation and log lines.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// This is looked up again on each read, so it follows the player of the latest Play.Start;
	/// Play.Get calls GetComponent on the result of GameObject.Find, so a missing Player throws
	/// NullReferenceException.
	/// </summary>
	static PlayerStats Stats { get { return Play.Get<PlayerStats>("Player"); } }

	[Fact]
	public void MouseLookTurnsAndTiltsWithinLimitsOnlyInPlay()
	{
		Play.Start(2, "wait 1", "mouse 5 0");
		Transform player = GameObject.Find("Player").transform;
		// The third argument is a precision in decimal places, so the yaw must round to 0: a mouse
		// move one second in, during the opening, has not turned the player.
		Assert.Equal(0, player.rotation.eulerAngles.y, 1);

		// Together the waits pass the opening, so this mouse move turns the yaw to 90 and tilts
		// the camera to 300, which is 60 degrees the other way, since euler angles come back in
		// the range 0 to 360.
		Play.Then("wait 2.2", "mouse 6 10");
		Assert.Equal(90, player.rotation.eulerAngles.y, 1);
		Assert.Equal(300, GameObject.Find("Main Camera").transform.localEulerAngles.x, 1);

		// Escape pauses the game, and a later horizontal mouse move leaves the yaw at 90.
		Play.Then("key escape", "mouse 6 0");
		Assert.Equal(90, player.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void WeaponSitsOnTheBoneAndSwingsHitSceneryAndEnemiesAfterTheDelay()
	{
		Play.Start(2, Play.Opening);
		Transform weapon = GameObject.Find("weapon").transform;
		Assert.Equal("rWeapon", weapon.parent.gameObject.name);
		// The world position is the parent's position plus its rotation times the local position,
		// so equal positions mean the weapon's local offset is zero.
		Assert.Equal(weapon.parent.position, weapon.position);

		// Two Fire1 presses within 0.4 seconds give one swing sound, since Assert.Single on
		// Regex.Matches counts occurrences; the thud comes only in the next 0.2 seconds, so the
		// hit lands 0.4 to 0.6 seconds after the press.
		string swung = Play.Then("goto 200 36 260", "key Fire1", "key Fire1", "wait 0.4");
		Assert.Contains("animation: FP_Rig plays attack", swung);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(swung, "sound: weapon plays swing"));
		Assert.DoesNotContain("surface hit", swung);
		Assert.Contains("sound: surface hit plays thud", Play.Then("wait 0.2"));

		string hit = Play.Then("goto 1000 36 1560", "mouse 12 0", "wait 0.5", "key Fire1", "wait 0.6");
		Assert.Contains("sound: enemy hit plays splat", hit);
		// One hit leaves the grunt at 10 health; the second hit removes it and leaves an object
		// named grunt corpse in its place.
		Assert.Equal(10, Play.Get<BasicEnemy>("grunt").health);
		Play.Then("wait 0.5", "key Fire1", "wait 0.6");
		Assert.Null(GameObject.Find("grunt"));
		Assert.NotNull(GameObject.Find("grunt corpse"));

		// Once key k kills the player, Fire1 gives no swing.
		Assert.DoesNotContain("swing", Play.Then("wait 0.3", "key k", "wait 1.1", "key Fire1"));
	}

	[Fact]
	public void MeleeEnemyIdlesAlertsAndAttacksByDistance()
	{
		Play.Start(2, Play.Opening, "wait 3");
		BasicEnemy grunt = Play.Get<BasicEnemy>("grunt");
		// Here the grunt stays Idle through the opening and 3 more seconds.
		Assert.Equal(BasicEnemy.EnemyStates.Idle, grunt.enemyState);

		Play.Then("goto 1100 36 1500", "wait 3.1");
		Assert.Equal(BasicEnemy.EnemyStates.Alert, grunt.enemyState);
		// At this spot the grunt turns Alert within 3.1 seconds but does no damage.
		Assert.Equal(100, Stats.health);

		string attacked = Play.Then("goto 1000 36 1560");
		// The loop polls in 0.1 second steps, for at most 4 seconds, until the grunt attacks, and
		// it adds up the output so the attack animation line is found whichever step printed it.
		for (int i = 0; i < 40 && grunt.enemyState != BasicEnemy.EnemyStates.Attacking; i++)
			attacked += Play.Then("wait 0.1");
		Assert.Equal(BasicEnemy.EnemyStates.Attacking, grunt.enemyState);
		Assert.Contains("animation: grunt plays attack", attacked);
		Assert.Equal(75, Stats.health);
	}

	[Fact]
	public void ProjectilesFlyHurtAndExplodeOnThePlayerButNotWhenDead()
	{
		string played = Play.Start(2, Play.Opening, "goto 2500 36 1300", "wait 5");
		Assert.Contains("Damaged Player!", played);
		Assert.Contains("sound: spit burst plays burst", played);
		Assert.True(Stats.health < 100);

		// The loop waits in 0.05 second steps, for at most 5 seconds, for a new spit; killing the
		// player then still lets it burst, but no damage is logged.
		for (int i = 0; i < 100 && GameObject.Find("spit") == null; i++)
			Play.Then("wait 0.05");
		played = Play.Then("key k", "wait 1");
		Assert.DoesNotContain("Damaged Player!", played);
		Assert.Contains("sound: spit burst plays burst", played);
	}

	[Fact]
	public void MissedProjectilesFallAfterTheirTimeAndExplodeAtTheEndOfTheirLife()
	{
		Play.Start(2, Play.Opening, "goto 2500 36 1300");
		for (int i = 0; i < 100 && GameObject.Find("spit") == null; i++)
			Play.Then("wait 0.05");
		Rigidbody spit = Play.Get<Rigidbody>("spit");
		// Moving away makes the spit miss. At 1.9 seconds it still flies without gravity, and 0.2
		// seconds later gravity is on and its downward speed has grown by more than 50.
		Play.Then("goto 2500 36 500", "wait 1.9");
		Assert.False(spit.useGravity);
		float sink = spit.velocity.y;

		Play.Then("wait 0.2");
		Assert.True(spit.useGravity);
		Assert.True(spit.velocity.y < sink - 50);
		Assert.Contains("sound: spit burst plays burst", Play.Then("wait 8"));
		// The implicit bool conversion is false once the object is destroyed, so this shows the
		// spit is gone after its burst.
		Assert.False(spit);
	}

	[Fact]
	public void HurtEnemiesTurnToAttack()
	{
		Play.Start(2, Play.Opening);
		// Both enemies are hit in turn in the same run.
		TurnsWhenHit("spitter", "goto 2500 36 920");
		TurnsWhenHit("tentacle", "goto 3000 36 1420");
	}

	/// <summary>Hits the enemy from behind, out of its attack sphere, and looks at it the frame after.</summary>
	static void TurnsWhenHit(string name, string from)
	{
		BasicEnemy enemy = Play.Get<BasicEnemy>(name);
		Play.Then(from, "wait 0.6", "key Fire1");
		// The loop polls in 0.01 second steps, for at most 0.6 seconds, while health is still 30;
		// an enemy starting at any other health ends the loop at once. One more frame lets the
		// state change show.
		for (int i = 0; i < 60 && enemy.health == 30; i++)
			Play.Then("wait 0.01");
		Play.Then("wait 0.01");
		Assert.Equal(BasicEnemy.EnemyStates.Attacking, enemy.enemyState);
	}

	[Fact]
	public void TentacleAttackPointsHurtOnContact()
	{
		string played = Play.Start(2, Play.Opening, "goto 3100 36 1500", "wait 0.1");
		// Standing here for 0.1 seconds takes 10 health and plays the pain sound.
		Assert.Equal(90, Stats.health);
		Assert.Contains("sound: Player plays pain once", played);
	}
}
