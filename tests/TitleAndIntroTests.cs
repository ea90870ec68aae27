/*
 * Checks the title screen, level 0, and the intro, level 1, through Play. For the title it checks
 * the two buttons as drawn, which click loads level 1 and which sets Engine.quit. For the intro it
 * checks camera cuts, fades, hidden and shown meshes, effects, and the handover to level 2, either
 * by time or by escape.
 */
using UnityEngine;
using Xunit;

public class TitleAndIntroTests
{
	[Fact]
	public void TitleStartLoadsTheIntroAndQuitEnds()
	{
		// The point 400,300 lies outside both buttons, which span x 0 to 200 and 600 to 800 at y
		// 450 to 600, so level 0 stays loaded.
		string shown = Play.Start(0, "wait 0.1", "show", "click 400 300");
		Assert.Contains("texture title (x:0, y:0, w:800, h:600)", shown);
		Assert.Contains("button \" \" (x:0, y:450, w:200, h:150)", shown);
		Assert.Contains("button \" \" (x:600, y:450, w:200, h:150)", shown);
		Assert.Equal(0, Engine.loadedLevel);

		// The point 50,550 lies in the left button and loads level 1, and 750,550 lies in the
		// right button and quits.
		Assert.Contains("loaded level 1", Play.Then("click 50 550"));
		Play.Start(0, "wait 0.1", "click 750 550");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void IntroCutsHidesAndPlaysEffectsByFrameThenLoadsTheLevel()
	{
		Play.Start(1, "key 1");
		Assert.True(Play.Get<Camera>("camera1").enabled);
		Assert.False(Play.Get<Camera>("camera0").enabled);

		string shown = Play.Then("wait 1", "show");
		Assert.Contains("texture black (x:0, y:0, w:800, h:600) alpha 0.49", shown);
		Assert.Contains("texture sky0", shown);

		string played = Play.Then("wait 1.1");
		Assert.True(Play.Get<Camera>("camera0").enabled);
		Vector3 glide = GameObject.Find("cockpit").transform.position;

		// The output of both waits is added together, so the blast sound is found whichever wait
		// printed it.
		played += Play.Then("wait 3");
		Assert.False(Play.Get<MeshRenderer>("rock").enabled);
		Assert.Contains("sound: sparks plays blast", played);
		Assert.True(Play.Get<ParticleEmitter>("sparks").emit);
		Assert.Equal(2, Play.Get<Light>("sparks").intensity);
		Assert.True(Play.Get<MeshRenderer>("debris").enabled);
		Assert.True(GameObject.Find("debris").transform.position.y > 0);
		Assert.NotEqual(0, GameObject.Find("debris").transform.rotation.eulerAngles.y);
		Assert.True(Play.Get<MeshRenderer>("scaffold mesh").enabled);
		Assert.True(GameObject.Find("cockpit").transform.position.z > glide.z);

		shown = Play.Then("wait 3.3", "show");
		Assert.True(Play.Get<Camera>("camera1").enabled);
		Assert.Contains("texture sky1", shown);
		Assert.DoesNotContain("error", shown);
		Assert.False(Play.Get<MeshRenderer>("scaffold mesh").enabled);

		// After 15 seconds of waits, the fade is at 0.6 and level 1 is still loaded; one more
		// second loads level 2.
		shown = Play.Then("wait 6.6", "show");
		Assert.Contains("texture black (x:0, y:0, w:800, h:600) alpha 0.6", shown);
		Assert.Equal(1, Engine.loadedLevel);
		Assert.Contains("loaded level 2", Play.Then("wait 1"));
	}

	[Fact]
	public void EscapeSkipsTheIntroWithAOneSecondFadeOnce()
	{
		// Escape at 2.5 seconds starts a one-second fade that is half done 0.5 seconds later; a
		// second escape starts no new load, so level 2 loads only once.
		string shown = Play.Start(1, "wait 2.5", "key escape", "wait 0.5", "show");
		Assert.Contains("alpha 0.5", shown);
		Assert.Equal(1, Engine.loadedLevel);

		string rest = Play.Then("key escape", "wait 0.5", "wait 1.5");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(rest, "loaded level 2"));
	}
}
