/*
 * Plays level 2 through Play and checks the level's flow: the opening cinematic, the HUD, pausing
 * and its menu, pickups, death and respawn, danger water, falls, the ending, and trigger volumes.
 * Assertions read the printed output, where the show command lists cameras, labels, textures and
 * fog, together with objects looked up by name. Stats and PlayerAt look the player up on each
 * read, so they follow the latest Play.Start.
 */
using UnityEngine;
using Xunit;

public class GameLevelTests
{
	static PlayerStats Stats { get { return Play.Get<PlayerStats>("Player"); } }
	static Vector3 PlayerAt { get { return GameObject.Find("Player").transform.position; } }

	[Fact]
	public void OpeningShowsTheStartCameraFadingInThenGivesControlAtTheStart()
	{
		string shown = Play.Start(2, "wait 1", "show");
		Assert.Contains("camera Start Cinematic Camera", shown);
		// One second in, the black overlay is at half alpha, and the player waits at Hide Point
		// and is not alive; 2.2 seconds later control starts at startPos.
		Assert.Contains("texture black (x:0, y:0, w:800, h:600) alpha 0.50", shown);
		Assert.Equal(GameObject.Find("Hide Point").transform.position, PlayerAt);
		Assert.False(Stats.bAlive);

		shown = Play.Then("wait 2.2", "show");
		Assert.Contains("camera Main Camera", shown);
		Assert.DoesNotContain("camera Start Cinematic Camera", shown);
		Assert.Equal(Stats.startPos, PlayerAt);
		Assert.True(Stats.bAlive);
	}

	[Fact]
	public void HudCountsHealthAndParts()
	{
		string shown = Play.Start(2, Play.Opening, "show");
		Assert.Contains("label \"Health: 100\"", shown);
		Assert.Contains("label \"Escape Resource: 0/13\"", shown);

		// The first spot adds one of the 13 parts, and the second spot, the one used in the water
		// test, costs 10 health within 0.1 seconds.
		shown = Play.Then("goto 500 36 800", "wait 0.1", "goto 2000 36 2000", "wait 0.1", "show");
		Assert.Contains("label \"Escape Resource: 1/13\"", shown);
		Assert.Contains("label \"Health: 90\"", shown);
	}

	[Fact]
	public void EscapePausesAndTheMenuResumesLeavesOrQuits()
	{
		string shown = Play.Start(2, Play.Opening, "key escape", "show");
		Assert.Contains("label \"Paused\"", shown);
		Assert.Contains("cursor shown, time scale 0", shown);
		// With time scale 0, a one-second wait leaves Time.timeSinceLevelLoad unchanged.
		float clock = Time.timeSinceLevelLoad;
		Play.Then("wait 1");
		Assert.Equal(clock, Time.timeSinceLevelLoad);

		// The pause menu is hit by click position: the first button resumes, the second loads
		// level 0, and the third sets Engine.quit, which needs a fresh Start because the second
		// click left the level.
		Assert.Contains("cursor hidden, time scale 1", Play.Then("click 100 20", "wait 0.1", "show"));
		Assert.Contains("loaded level 0", Play.Then("key escape", "click 100 60"));
		Play.Start(2, Play.Opening, "key escape", "click 100 95");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TriggerPickupsAddAPartAndSolidOnesGiveTheirItem()
	{
		string played = Play.Start(2, Play.Opening, "goto 500 36 800", "wait 0.1");
		Assert.Equal(1, Stats.itemsAmount[0]);
		Assert.Contains("sound: Player plays pickup once", played);
		Assert.Null(GameObject.Find("part0"));

		played = Play.Then("goto 1400 36 800", "wait 0.1");
		// The solid pickup gives 10 more of item 0 (11 minus 1) and plays the crate sound once.
		Assert.Equal(11, Stats.itemsAmount[0]);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(played, "plays crate once"));
	}

	[Fact]
	public void DeathBudgesTheDeathCamThenRespawnsAtTheCheckpointLosingATenth()
	{
		Play.Start(2, Play.Opening, "goto 600 36 200", "wait 0.1", "goto 1400 36 800", "wait 0.1");
		Vector3 eye = GameObject.Find("Main Camera").transform.position;
		string died = Play.Then("key k", "wait 0.05", "show");
		Assert.Contains("Player killed", died);
		Assert.Contains("camera DeathCam", died);
		Assert.Equal(GameGUI.GUIStates.Death, Play.Get<GameGUI>("GameController").guiState);
		Vector3 budged = GameObject.Find("DeathCam").transform.position;
		// The death camera starts within 10 units of the player's eye, then moves more than 50 in
		// a second while the screen fades to between 0.4 and 0.45.
		Assert.True(Vector3.Distance(eye, budged) < 10);
		Play.Then("wait 1");
		Assert.True(Vector3.Distance(budged, GameObject.Find("DeathCam").transform.position) > 50);
		Assert.InRange(Play.Get<GameGUI>("GameController").screenAlpha, 0.4f, 0.45f);

		string back = Play.Then("wait 4.1", "show");
		// After respawning, the player is back at the first spot visited, alive, at full health,
		// with item 0 at 9.
		Assert.Equal(new Vector3(600, 36, 200), PlayerAt);
		Assert.True(Stats.bAlive);
		Assert.Equal(100, Stats.health);
		Assert.Equal(9, Stats.itemsAmount[0]);
		Assert.Contains("camera Main Camera", back);
	}

	[Fact]
	public void DangerWaterFogsHurtsAtTheCooldownsPaceAndTintsDeathUntilLeft()
	{
		string shown = Play.Start(2, Play.Opening, "goto 2000 36 2000", "wait 0.5", "show");
		// In the water, the fog changes, the water object's renderer is off, and 0.5 seconds cost
		// 30 health; 5 seconds later the fog is back and health is 100 again.
		Assert.Contains("fog RGBA(0.100, 0.400, 0.500, 1.000) density 0.05", shown);
		Assert.False(Play.Get<MeshRenderer>("water").enabled);
		Assert.Equal(70, Stats.health);

		shown = Play.Then("wait 2", "show");
		Assert.Contains("texture water", shown);
		shown = Play.Then("wait 5", "show");
		Assert.Contains("fog RGBA(0.500, 0.500, 0.500, 1.000) density 0.002", shown);
		Assert.Equal(100, Stats.health);
	}

	[Fact]
	public void LongFallsHurtByLengthAndTheKillDepthKills()
	{
		string played = Play.Start(2, Play.Opening, "goto 1000 800 200", "wait 2");
		Assert.Contains("sound: Player plays fall once", played);
		// A precision of 0 rounds both values to whole numbers: the fall from 800 costs 23, a drop
		// from 200 costs nothing, and one from 920 costs a further 34 (77 minus 43).
		Assert.Equal(77, Stats.health, 0);

		Play.Then("goto 1000 200 200", "wait 1");
		Assert.Equal(77, Stats.health, 0);
		Play.Then("goto 1000 920 200", "wait 2");
		Assert.Equal(43, Stats.health, 0);
		// Moving to this spot kills the player within 2 seconds.
		Assert.Contains("Player killed", Play.Then("goto -500 36 200", "wait 2"));
	}

	[Fact]
	public void SpawnTriggerEndsTheLevelOnlyOnceAllPartsAreIn()
	{
		string early = Play.Start(2, Play.Opening, "goto 400 36 400", "wait 0.5");
		Assert.DoesNotContain("fanfare", early);
		// Before the pickups, the spawn trigger plays no fanfare and the cannon stays hidden.
		Assert.False(Play.Get<MeshRenderer>("cannon").enabled);

		string end = Play.Then("goto 500 36 800", "wait 0.1", "goto 800 36 800", "wait 0.1", "goto 1100 36 800", "wait 0.1",
			"goto 1400 36 800", "wait 0.1", "goto 400 36 400", "wait 0.1");
		Assert.Contains("sound: fanfare plays fanfare", end);
		Assert.True(Play.Get<MeshRenderer>("cannon").enabled);

		// Five seconds on, the outro plays, the ship is reparented under ship outro, and 1.1
		// seconds later level 0 loads.
		end = Play.Then("wait 5", "show");
		Assert.Contains("animation: outroCinematic plays outro", end);
		Assert.Contains("sound: flare plays roar", end);
		Assert.Contains("camera End Cinematic Camera", end);
		Assert.Equal(GameObject.Find("ship outro").transform, GameObject.Find("ship").transform.parent);
		Assert.Contains("alpha 0.5", end);
		Assert.Contains("loaded level 0", Play.Then("wait 1.1"));
	}

	[Fact]
	public void TriggerVolumesHideUnlessDebugAndTheTerrainKeepsItsBaseMapDistance()
	{
		Play.Start(2);
		// Debug is set before the first wait, so only the checkpoint's renderer stays on, while
		// the spawn trigger's renderer, without debug, is turned off.
		Play.Get<Trigger>("checkpoint").debug = true;
		Play.Then("wait 0.1");
		Assert.True(Play.Get<MeshRenderer>("checkpoint").enabled);
		Assert.False(Play.Get<MeshRenderer>("spawn trigger").enabled);
		Assert.Equal(8000, Terrain.activeTerrain.basemapDistance);
	}
}
