// Builds each level in code, as the editor's scenes held them: the objects, names, tags and
// components that the scripts look up, with blank art (named textures, sounds and clips).
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Picks the scene by number: 0 is the title, 1 the intro, and every other value, negative ones
	/// included, builds the game level. Engine.Load calls this after marking the old level
	/// destroyed, and it wakes the new objects only after this returns.
	/// </summary>
	public static void Build(int level)
	{
		// Each scene brings its own render settings.
		RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
		RenderSettings.fogDensity = 0.002f;
		if (level == 0)
			Title();
		else if (level == 1)
			Intro();
		else
			Game();
	}

	static void Title()
	{
		// The title level is this single object, so everything the menu draws with comes from
		// these two fields.
		MainMenuGUIScript menu = new GameObject("Title").AddComponent<MainMenuGUIScript>();
		menu.TitleText = new Texture2D("title");
		menu.mStyle = new GUIStyle();
	}

	static void Intro()
	{
		GameObject controller = new GameObject("_Controller");
		LongCinematic cinematic = controller.AddComponent<LongCinematic>();
		cinematic.cinematicLength = 384;
		// camerasInScene also sizes the camera and path arrays below, so raising it adds more
		// numbered path and camera pairs.
		cinematic.camerasInScene = 2;
		cinematic.fadeInLength = 2;
		cinematic.fadeOutLength = 3;
		cinematic.blackTex = new Texture2D("black");
		cinematic.sceneCuts = new[] { new Vector2(48, 0), new Vector2(144, 1), new Vector2(264, 0) };

		GameObject mainCamera = Make("Main Camera", new Vector3(0, 0, 0));
		// This camera stays disabled and only holds the intro music; the engine starts that after
		// Build returns, because playOnAwake is set and the clip is not null.
		mainCamera.AddComponent<Camera>().enabled = false;
		Sound(mainCamera, "intro music", true);

		GameObject[] cameras = new GameObject[cinematic.camerasInScene];
		GameObject[] paths = new GameObject[cinematic.camerasInScene];
		// For c = 1 the path is c1_Transform at (100, 50, -200), pitched 10 and turned 45 degrees
		// about y. The cameras are made at the origin with no parent, and only camera 0 starts
		// enabled.
		for (int c = 0; c < cinematic.camerasInScene; c++)
		{
			paths[c] = Make("c" + c + "_Transform", new Vector3(c * 100, 50, -200));
			paths[c].transform.rotation = Quaternion.Euler(10, c * 45, 0);
			cameras[c] = Make("camera" + c, Vector3.zero);
			cameras[c].AddComponent<Camera>().enabled = c == 0;
		}
		// The first camera's path glides forward, as its animation did.
		MoveLinear glide = paths[0].AddComponent<MoveLinear>();
		glide.direction = Vector3.forward;
		glide.speed = 10;
		glide.move = true;

		UseBackground background = cameras[1].AddComponent<UseBackground>();
		background.backgroundTex = new[] { new Texture2D("sky0"), new Texture2D("sky1") };
		background.frameToSwitch = new float[] { 168 };

		// The explosion is an empty parent holding the EffectOnFrame; sparks and debris are made
		// at the same world point and parented to it.
		GameObject effect = Make("explosion", new Vector3(0, 0, 300));
		effect.AddComponent<EffectOnFrame>().frame = 100;
		GameObject sparks = Make("sparks", new Vector3(0, 0, 300), effect);
		sparks.AddComponent<ParticleEmitter>();
		// playOnAwake is false, so the blast is not started when the level wakes.
		Sound(sparks, "blast", false);
		sparks.AddComponent<Light>().intensity = 2;
		GameObject debris = Make("debris", new Vector3(0, 0, 300), effect);
		debris.AddComponent<MeshRenderer>();
		MoveLinear fly = debris.AddComponent<MoveLinear>();
		fly.direction = Vector3.up;
		fly.speed = 30;
		Rotate spin = debris.AddComponent<Rotate>();
		spin.rotateAxis = Vector3.up;
		spin.speed = 90;

		GameObject scaffold = Make("scaffold", new Vector3(50, 0, 300));
		// As with the explosion, the scaffold is a parent holding the EffectOnFrame, with its
		// visible mesh on a child at the same place.
		EffectOnFrame hider = scaffold.AddComponent<EffectOnFrame>();
		hider.frame = 200;
		hider.hider = true;
		Make("scaffold mesh", new Vector3(50, 0, 300), scaffold).AddComponent<MeshRenderer>();

		GameObject cockpit = Make("cockpit", Vector3.zero);
		cockpit.AddComponent<MeshRenderer>();
		// Takes cameras[0], the camera enabled at start, so camerasInScene must be at least 1.
		cockpit.AddComponent<Cinematic>().cameraTransform = cameras[0].transform;

		GameObject rock = Make("rock", new Vector3(-50, 0, 300));
		rock.AddComponent<MeshRenderer>();
		cinematic.hidableObjects = new[] { rock };
		cinematic.frameToHide = new float[] { 120 };
	}

	static void Game()
	{
		// Globals.gravity and playerHeight are read as statics here, before the Globals object
		// below exists.
		Physics.gravity = new Vector3(0, -Globals.gravity, 0);
		// The terrain's ground is at y 0, so a centre at half the player's height puts the bottom
		// of a body that tall on the ground.
		float ground = Globals.playerHeight / 2;

		Make("Globals", Vector3.zero).AddComponent<Globals>();
		GameObject terrain = Make("Terrain", Vector3.zero);
		// Spans 4000 by 4000 from the origin, so every x and z used below (up to 3800) lies over
		// it.
		terrain.AddComponent<Terrain>().size = new Vector3(4000, 600, 4000);
		terrain.AddComponent<TerrainAdjust>();

		// The player, its view and the first-person rig with the weapon that it copies.
		GameObject player = Make("Player", new Vector3(200, ground, 200), null, "Player");
		player.AddComponent<FirstPersonMotor>();
		PlayerStats stats = player.AddComponent<PlayerStats>();
		stats.cannonPartsCount = 13;
		stats.painSound = new AudioClip("pain", 0.5f);
		stats.fallSound = new AudioClip("fall", 0.5f);
		stats.deathSound = new AudioClip("death", 1);
		stats.pickupSound = new AudioClip("pickup", 0.5f);
		stats.fogWaterColor = new Color(0.1f, 0.4f, 0.5f, 1);
		stats.fogWaterDensity = 0.05f;
		player.AddComponent<PickupItem>();
		player.AddComponent<MouseLook>();
		FirstPersonScript firstPerson = player.AddComponent<FirstPersonScript>();
		CharacterController body = player.AddComponent<CharacterController>();
		body.height = Globals.playerHeight;
		// A radius of half the height makes the capsule a sphere as tall as the player.
		body.radius = Globals.playerHeight / 2;
		// An AudioSource with no clip: Wake skips it even if playOnAwake were set.
		Sound(player, null, false);
		// DeathCamScript finds this camera by the name Main Camera; it rides on the player, 20
		// above its centre.
		Make("Main Camera", new Vector3(200, ground + 20, 200), player).AddComponent<Camera>();

		GameObject rig = Make("FP_Rig", new Vector3(200, ground + 20, 200), player);
		// idle comes first, so the stub's Animation makes it the default clip.
		Clips(rig, "idle", "attack");
		Transform bone = rig.transform;
		// Each name is parented to the one made before it, so the chain runs FP_Rig, camera,
		// rShoulder, rElbow, rWrist, rWeapon, all at the world point (210, ground + 10, 220).
		foreach (string name in "camera/rShoulder/rElbow/rWrist/rWeapon".Split('/'))
			bone = Make(name, new Vector3(210, ground + 10, 220), bone.gameObject).transform;
		firstPerson.FP_Rig = rig;

		// The weapon is a prefab, out of the engine's roots, so the engine never wakes or updates
		// it; weaponGOs holds this prefab itself.
		GameObject weapon = Prefab("weapon");
		TestMelee melee = weapon.AddComponent<TestMelee>();
		melee.damage = 20;
		melee.attackRange = 120;
		melee.hitFrame = 12;
		melee.hitEffect = new[] { Effect("surface hit", "thud"), Effect("enemy hit", "splat") };
		Sound(weapon, "swing", false);
		firstPerson.weaponGOs = new[] { weapon };

		// The level flow: controller, cameras, and what the start and the end show.
		GameObject gc = Make("GameController", Vector3.zero);
		GameController controller = gc.AddComponent<GameController>();
		controller.startCinematicLength = 3;
		controller.endCinematicLength = 4;
		// In Build's numbering 0 is the title scene.
		controller.nextLevel = 0;
		GameGUI gui = gc.AddComponent<GameGUI>();
		gui.customStyle = new GUIStyle();
		gui.whiteTex = new Texture2D("white");
		gui.blackTex = new Texture2D("black");
		gui.waterTex = new Texture2D("water");
		gui.fadeInLength = 2;
		gui.fadeOutLength = 2;
		Sound(gc, "level music", true);

		GameObject deathCam = Make("DeathCam", Vector3.zero);
		deathCam.AddComponent<Camera>().enabled = false;
		// Without gravity the camera moves only by the impulse that DeathCamScript.Budge gives it.
		deathCam.AddComponent<Rigidbody>().useGravity = false;
		deathCam.AddComponent<DeathCamScript>();
		Make("Start Cinematic Camera", new Vector3(0, 300, 0)).AddComponent<Camera>();
		// The start camera is left enabled and the end camera disabled.
		Make("End Cinematic Camera", new Vector3(3000, 300, 3000)).AddComponent<Camera>().enabled = false;
		Make("Hide Point", new Vector3(3800, ground, 3800));
		Sound(Make("fanfare", Vector3.zero), "fanfare", false);
		Make("cannon", new Vector3(400, 50, 400), null, "cannon").AddComponent<MeshRenderer>();
		Clips(Make("outroCinematic", Vector3.zero), "outro");
		GameObject outroEffect = Make("rocket flare", new Vector3(400, 50, 400), null, "outroEffect");
		outroEffect.AddComponent<EffectOnFrame>().customTime = 1;
		GameObject flare = Make("flare", new Vector3(400, 50, 400), outroEffect);
		flare.AddComponent<ParticleEmitter>();
		flare.AddComponent<Light>();
		Sound(flare, "roar", false);
		controller.shipMesh = Make("ship", new Vector3(400, 50, 450));
		controller.shipMesh.AddComponent<MeshRenderer>();
		controller.outroShipTransform = Make("ship outro", new Vector3(400, 50, 500));

		// Pickups, water, checkpoint and the end of the level.
		for (int i = 0; i < 3; i++)
			Volume(Make("part" + i, new Vector3(200 + 300 * (i + 1), ground, 800), null, "pickup"), 20);
		GameObject crate = Make("crate", new Vector3(1400, ground, 800), null, "pickup");
		// Unlike the parts, which get trigger spheres from Volume, the crate's collider is not
		// made a trigger here.
		crate.AddComponent<Collider>().radius = 20;
		crate.AddComponent<MeshRenderer>();
		Pickup pickup = crate.AddComponent<Pickup>();
		pickup.amtToGive = 10;
		pickup.pickupSound = new AudioClip("crate", 0.5f);
		// Volume returns the object it was given, so the script can be added in the same
		// expression.
		Volume(Make("water", new Vector3(2000, 0, 2000), null, "dangerwater"), 100).AddComponent<WaterTrigger>();
		Volume(Make("checkpoint", new Vector3(600, ground, 200), null, "checkpoint"), 30).AddComponent<Trigger>();
		Volume(Make("spawn trigger", new Vector3(400, ground, 400)), 60).AddComponent<SpawnTrigger>();

		// Enemies and the scenery they fight over.
		Make("boulder", new Vector3(200, ground, 400), null, "world").AddComponent<Collider>().radius = 50;
		BasicEnemy grunt = Enemy<BasicEnemy>("grunt", new Vector3(1000, ground, 1500));
		grunt.attackHeight = 0;
		grunt.attackRadius = 48;

		// Enemy<ProjectileEnemy> builds a ProjectileEnemy, held here as BasicEnemy, which the
		// where clause allows; projectileEnemy is set on it as well.
		BasicEnemy spitter = Enemy<ProjectileEnemy>("spitter", new Vector3(2500, ground, 1000));
		spitter.projectileEnemy = true;
		spitter.attackRadius = 300;
		spitter.idleTriggerCheckCooldown = 0.5f;
		spitter.alertTriggerCheckCooldown = 0.5f;
		// The inner Make runs first: headRoot becomes a child of the spitter and headCentre a
		// child of headRoot, both 20 above the spitter's centre.
		Make("headCentre", new Vector3(2500, ground + 20, 1000), Make("headRoot", new Vector3(2500, ground + 20, 1000), spitter.gameObject));
		spitter.projectileGO = Prefab("spit");
		ProjectileScript spit = spitter.projectileGO.AddComponent<ProjectileScript>();
		spit.power = 600;
		spit.explosionGO = Effect("spit burst", "burst");
		// The projectile prefab gets no gravity, so only the push it is given moves it.
		spitter.projectileGO.AddComponent<Rigidbody>().useGravity = false;
		spitter.projectileGO.AddComponent<Collider>().radius = 4;

		BasicEnemy tentacle = Enemy<TentacleEnemy>("tentacle", new Vector3(3000, ground, 1500));
		tentacle.attackHeight = 0;
		tentacle.attackRadius = 48;
		// The tip is a trigger child 100 along +x from the tentacle, tagged attackpoint.
		Make("tentacle tip", new Vector3(3100, ground, 1500), tentacle.gameObject, "attackpoint").AddComponent<Collider>().isTrigger = true;
	}

	/// <summary>An enemy facing +z with its sounds, animation clips and corpse.</summary>
	static T Enemy<T>(string name, Vector3 position) where T : BasicEnemy, new()
	{
		// Every enemy shares the Enemy tag, a collider of radius 36, a mesh, three clips and a
		// clipless AudioSource, whatever its script.
		GameObject go = Make(name, position, null, "Enemy");
		go.AddComponent<Collider>().radius = 36;
		go.AddComponent<MeshRenderer>();
		Clips(go, "idle", "alert", "attack");
		Sound(go, null, false);
		T enemy = go.AddComponent<T>();
		enemy.audioAlert = new AudioClip(name + " roar", 1);
		// The corpse prefab is named after the enemy, so "grunt" gets "grunt corpse", and each
		// enemy has its own.
		enemy.deathGO = Prefab(name + " corpse");
		enemy.deathGO.AddComponent<MeshRenderer>();
		return enemy;
	}

	/// <summary>
	/// Position is set while the object has no parent, so it is taken as world coordinates; tag
	/// defaults to Untagged.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Taking the object out of the engine's roots keeps it out of Objects(): the engine never
	/// wakes, starts, updates or draws it, and Load does not mark it destroyed.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.Prefab(go);
		return go;
	}

	/// <summary>A prefab that shows particles and plays its sound when copied.</summary>
	static GameObject Effect(string name, string sound)
	{
		GameObject go = Prefab(name);
		go.AddComponent<ParticleEmitter>();
		Sound(go, sound, true);
		return go;
	}

	/// <summary>A trigger sphere with a mesh that shows where it is.</summary>
	static GameObject Volume(GameObject go, float radius)
	{
		Collider c = go.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = true;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static void Sound(GameObject go, string clip, bool playOnAwake)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// Named clips all get length 2, which the stub's isPlaying counts in real time; a null
		// name leaves no clip.
		source.clip = clip == null ? null : new AudioClip(clip, 2);
		source.playOnAwake = playOnAwake;
	}

	static void Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		// Each clip gets length 1, and the first name becomes the Animation's default clip.
		foreach (string name in names)
			animation.AddClip(name, 1);
	}
}

/// <summary>
/// Stands in for the first-person motor that the player had in the editor: it falls under
/// Globals.gravity until it stands on the ground.
/// </summary>
public class FirstPersonMotor : MonoBehaviour
{
	/// <summary>
	/// Kept across frames, so the fall speeds up for as long as the body is in the air.
	/// </summary>
	float fallSpeed;

	void Update()
	{
		CharacterController body = GetComponent<CharacterController>();
		// With deltaTime 1/60 and gravity g, three airborne frames make the speed 3g/60. Grounding
		// is checked after the move, so a landing resets it in the same frame; at time scale 0
		// nothing changes.
		fallSpeed += Globals.gravity * Time.deltaTime;
		body.Move(Vector3.down * fallSpeed * Time.deltaTime);
		if (body.isGrounded)
			fallSpeed = 0;
	}
}
