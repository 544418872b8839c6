/*
 * Runs carcollide in the scene that Scene builds on the stub engine and checks its Start, Update,
 * contacts, triggers and button methods. Each test begins with Load, which builds the gameplay
 * scene anew, because statics carry over from test to test. Log redirects the console so a test
 * can count the ads stub's interstitial messages.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static StaticVariables;

//one class, so the tests run one at a time on the shared static state
public class JobTests
{
	/// <summary>
	/// LoadLevel must come before Follow, which builds only while the loading flag is set.
	/// </summary>
	static carcollide Load (int level = 1)
	{
		LevelCounter = level;
		// An earlier test can leave the scale at 0, and Application.LoadLevel does not reset it.
		Time.timeScale = 1;
		Application.LoadLevel (1);
		Scene.Follow ();
		return Scene.truck;
	}

	static StringWriter Log ()
	{
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		return log;
	}

	[Fact]
	public void StartPaintsTheTruck ()
	{
		// CarId 1 to 6 in order; the sixth expects "truck", the name Build already gives the
		// texture.
		string[] textures = "truck_color-red truck_color-green truck_color-blue truck_color-silver truck_color_clean truck".Split (' ');
		for (int i = 0; i < 6; i++) {
			CarId = i + 1;
			Assert.Equal (textures [i], Load ().renderer.material.mainTexture.name);
		}
	}

	[Fact]
	public void StartLoadsTheLevelsCargo ()
	{
		carcollide c = Load (4);
		Assert.Equal (Enumerable.Range (0, 4).Select (i => c.CarInnerAnimals [3].transform.GetChild (i).gameObject), c.RunTimeChilds);
	}

	[Fact]
	public void StartAppliesTheChosenControls ()
	{
		for (int i = 1; i <= 3; i++) {
			controllercounter = i;
			RCCCarControllerV2 r = Load ().GetComponent<RCCCarControllerV2> ();
			Assert.Equal (new[] { i == 1, i == 2, i == 3 }, new[] { r.useAccelerometerForSteer, r.steeringWheelControl, r.mobileController });
		}
	}

	[Fact]
	public void UpdateShowsTheCounts ()
	{
		carcollide c = Load ();
		chickencount = 1;
		rabbitcount = 2;
		pupycount = 3;
		catcount = 4;
		cattargetcount = 5;
		Engine.Frame (0.1f);
		// Each text reads count/target, so the cats show 4/5 and the others, with targets of 0,
		// show /0.
		Assert.Equal ("1/0 2/0 3/0 4/5", string.Join (" ", new[] { c.chickencount, c.rabbitcount, c.pupycount, c.catcount }.Select (t => t.text)));
	}

	[Fact]
	public void CollisionsDamageTheTruck ()
	{
		carcollide c = Load ();
		Rigidbody barrel = Scene.Hit ("Barrel");
		Assert.Equal (0.98, c.healthbaar.fillAmount, 3);
		Rigidbody rod = Scene.Hit ("WoodRod");
		//untagged, so a second contact costs nothing, as with any other tag
		Assert.Equal ((false, 30, "Untagged", false, 0, "Untagged"), (barrel.isKinematic, barrel.force.z, barrel.gameObject.tag, rod.isKinematic, rod.force.z, rod.gameObject.tag));
		Scene.Hit ("Huts");
		Scene.Hit ("Huts");
		Scene.Hit ("Untagged");
		Assert.Equal (0.93, c.healthbaar.fillAmount, 3);
	}

	[Fact]
	public void HealthShowsAndEndsTheRun ()
	{
		carcollide c = Load ();
		StringWriter log = Log ();
		// At 0.51 neither effect shows, at 0.5 smoke, at 0.2 flame, at 0 neither.
		foreach (var (health, smoke, flame) in new[] { (0.51f, false, false), (0.5f, true, false), (0.2f, false, true), (0f, false, false) }) {
			c.healthbaar.fillAmount = health;
			Engine.Frame (0.1f);
			Assert.Equal ((smoke, flame), (c.smoke.emit, c.flame.emit));
		}
		Scene.Wait (1.8f);
		Assert.False (c.fail.activeSelf);
		Scene.Wait (3);
		Assert.True (c.fail.activeSelf);
		// Splitting on the word counts its occurrences: exactly one interstitial.
		Assert.Single (log.ToString ().Split ("interstitial").Skip (1));
	}

	[Fact]
	public void PickingUpAnimalsShowsThem ()
	{
		carcollide c = Load ();
		string[] tags = { "chicken", "rabbit", "cat", "dog" };
		for (int i = 0; i < 4; i++) {
			Assert.False (Scene.Enter (tags [i]).activeSelf);
			Assert.Equal (c.RunTimeChilds.Take (i + 1), c.RunTimeChilds.Where (o => o.activeSelf));
			Assert.Equal (levelselection.Objects.Skip (1).Take (i + 1), levelselection.Objects.Where (o => o.activeSelf));
		}
		Assert.Equal (new[] { 1, 1, 1, 1 }, new[] { chickencount, rabbitcount, catcount, pupycount });
	}

	[Fact]
	public void ReachingTheTargetUnlocksTheNextLevel ()
	{
		// Level, stored unlock, expected unlock: reaching level 3's target raises 3 to 4 but
		// leaves 2 alone, and level 10 also shows the last success screen.
		foreach (var (level, stored, unlocked) in new[] { (3, 3, 4), (3, 2, 2), (10, 10, 11) }) {
			PlayerPrefs.SetInt ("UnlockedLevels", stored);
			carcollide c = Load (level);
			Scene.Enter ("Target");
			Assert.Equal ((true, level == 10, unlocked), (c.objsuccess.activeSelf, c.successlast.activeSelf, PlayerPrefs.GetInt ("UnlockedLevels")));
		}
	}

	[Fact]
	public void NextLoadsTheNextLevelAfterTheTarget ()
	{
		carcollide c = Load (2);
		// Before the target, Next loads nothing, so Follow keeps the same truck; after it, even at
		// scale 0, it loads level 3 and restores scale 1.
		c.ObjSuccessNext ();
		Scene.Follow ();
		Assert.Same (c, Scene.truck);
		Scene.Enter ("Target");
		Time.timeScale = 0;
		c.ObjSuccessNext ();
		Scene.Follow ();
		Assert.Equal ((3, 1f), (LevelCounter, Time.timeScale));
		Assert.Same (Scene.truck.CarInnerAnimals [2], Scene.truck.LevelObject);
		Scene.truck.ObjSuccessNext ();
		Assert.Equal (3, LevelCounter);
	}

	[Fact]
	public void RestartLoadsTheLevelAfresh ()
	{
		carcollide c = Load (2);
		Scene.Enter ("chicken");
		c.healthbaar.fillAmount = 0;
		Engine.Frame (0.1f);
		Time.timeScale = 0;
		c.Restart ();
		Scene.Follow ();
		Scene.Enter ("rabbit");
		// Restart is expected to keep level 2, restore scale 1, clear the chicken count and leave
		// isfail set.
		Assert.Equal ((2, 1f, 0, true, true), (LevelCounter, Time.timeScale, chickencount, carcollide.isfail, Scene.truck.RunTimeChilds [0].activeSelf));
	}

	[Fact]
	public void HomeButtonsLoadTheMenu ()
	{
		foreach (string button in new[] { "ObjSuccessHome", "ObjFailHome", "lastnext" }) {
			CarId = 4;
			Load ().gameObject.SendMessage (button);
			// Every button loads the menu; only lastnext keeps CarId 4, the others reset it to 1.
			Assert.Equal (("MainMenuScenee 1", button == "lastnext" ? 4 : 1), (Application.levels [Application.loadedLevel], CarId));
		}
	}

	[Fact]
	public void PauseStopsTimeAndPlayLetsItRun ()
	{
		carcollide c = Load ();
		StringWriter log = Log ();
		c.PauseButton ();
		Assert.Equal ((true, 0f, true), (c.pausescreen.activeSelf, Time.timeScale, log.ToString ().Contains ("interstitial")));
		c.Play ();
		Assert.Equal ((false, 1f), (c.pausescreen.activeSelf, Time.timeScale));
	}
}
