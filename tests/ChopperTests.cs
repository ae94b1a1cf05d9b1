/*
 * xUnit facts for the chopper in the rescue level. Each test builds the level through Scenes, then
 * advances frames, sets axes, keys and device acceleration, and delivers trigger and collision
 * contacts by hand through Engine. Afterwards it reads the bars, the name of the voice clip, and
 * the states of objects and particles. The helper Level builds the level and runs one frame. Thing
 * makes a tagged 1 by 1 by 1 box to touch, and Stay alternates frames with stay contacts.
 */
using UnityEngine;
using Xunit;

public class ChopperTests : World
{
	static EnergyBar Health => Scenes.health;
	static EnergyBar Fuel => Scenes.fuel;
	/// <summary>
	/// Scenes.Clips names each clip after its field, so this is the name of the clip field the
	/// audio manager last put on its voice source, or null before any.
	/// </summary>
	static string Voice => Scenes.audioManager.audio.clip?.name;

	static CsharpChopper Level()
	{
		Scenes.RescueLevel();
		// Every test that uses Level starts one frame into the level, not straight after building
		// it.
		Engine.Frame();
		return Scenes.chopper;
	}

	/// <summary>
	/// The box sits at the origin, where it actually is does not matter, because contacts are
	/// handed to the chopper directly. Its name and tag are the same string.
	/// </summary>
	static Collider Thing(string tag, bool trigger = true) => Scenes.Box(Scenes.Obj(tag, tag: tag), Vector3.one, trigger);

	static void Stay(Collider c, int n, float dt)
	{
		// The frame comes before each contact, so n calls cover n times dt seconds of staying. For
		// example, Stay(alt, 4, .25f) spans one second.
		for (int i = 0; i < n; i++)
		{
			Engine.Frame(dt);
			Engine.Trigger(Scenes.chopperBody, c, "Stay");
		}
	}

	[Fact]
	public void FliesByJoystickOrTiltBurningFuelClampedWithDustAndStoryUntilDialogueGoes()
	{
		// Set before the level is built, so the very first frame already reads this acceleration.
		Engine.SetAcceleration(new Vector3(0, 0, -1));
		// The Dialogue object exists before the level, and descent and the "letsGo" line are
		// expected only once it has been destroyed.
		var talk = Scenes.Obj("Dialogue", tag: "DialogController");
		var c = Level();
		var t = c.transform;
		var body = c.GetComponent<Rigidbody>();
		// The chopper is placed outside the box set in Scenes; one frame brings it back to x 100,
		// y 50, with z 0.
		t.position = new Vector3(500, 60, 5);
		Engine.Frame();
		Assert.Equal(new Vector3(100, 50, 0), t.position);
		Assert.False(c.dustCloudHolder.activeSelf);
		Engine.SetAxis("Horizontal", -1);
		Engine.SetAxis("Vertical", -1);
		Frames(30);
		Assert.True(t.position.x < 99);
		Assert.Equal(50, t.position.y);
		// Thirty frames of flying cost exactly one unit of fuel.
		Assert.Equal(99, Fuel.valueCurrent);
		Assert.NotEqual("letsGo", Voice);
		Object.Destroy(talk);
		Frames(10);
		Assert.True(t.position.y < 50);
		Assert.Equal("letsGo", Voice);
		Scenes.menu.ActivateTilt();
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 0);
		Engine.SetAcceleration(new Vector3(0.5f, 0, -0.8f));
		var vx = body.velocity.x;
		Frames(5);
		Assert.True(body.velocity.x > vx);
		// A height of 4 above the base is low enough to show the dust cloud, which was hidden at
		// 10 and 50.
		t.position = new Vector3(0, 4, 0);
		Engine.Frame();
		Assert.True(c.dustCloudHolder.activeSelf);
	}

	[Fact]
	public void LightningAndTrainTakeHealthThenItExplodesAndLoses()
	{
		var c = Level();
		Engine.Trigger(Scenes.chopperBody, Thing("Lightning"));
		// One lightning strike takes health from 100 to 80 and the stall bar from 10 to 7.
		Assert.Equal(80, Health.valueCurrent);
		Assert.Equal(7, Scenes.stall.valueCurrent);
		Assert.True(c.glitchShake.enabled && c.helicopterLightningHit.activeSelf && Engine.Vibrations > 0);
		Assert.NotNull(GameObject.Find("ThunderHit(Clone)"));
		Engine.Collide(Scenes.chopperBody, Thing("Train", false), Vector3.zero);
		// Even at zero relative velocity the train takes 110, so health goes from 80 to -30.
		Assert.Equal(-30, Health.valueCurrent);
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.True(c.crashModel.activeSelf && c.smoke.isPlaying && c.sparks.isPlaying && c.alarmDanger.activeSelf);
		Assert.False(c.HelicopterModel.activeSelf);
		Assert.False(Scenes.menu.loseMenu.activeSelf);
		// The hit and one explosion pulse once each by 0.3 s; an explosion each step would add more.
		var pulses = Engine.Vibrations;
		Frames(15);
		Assert.Equal(pulses + 2, Engine.Vibrations);
		Frames(45);
		// The lose menu appears within 60 frames of the explosion, and the game pauses with time
		// scale 0.
		Assert.True(Scenes.menu.loseMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void DarkCloudStallsAndTapsRestartAtRaisedMaximum()
	{
		var c = Level();
		var stall = Scenes.stall;
		Engine.Trigger(Scenes.chopperBody, Thing("DarkCloud"));
		Assert.True(c.noPower && c.darkCloud && c.engineStallUI.activeSelf);
		Assert.False(c.turnAroundButton.activeSelf);
		Assert.Equal(0, stall.valueCurrent);
		Assert.Equal("engineDown", Voice);
		Frames(60);
		Assert.Equal("pullUpPullUp", Voice);
		Assert.Equal(1, Scenes.achievement.darkCloud);
		// The cloud emptied the stall bar; nine taps are not enough, and the tenth restarts the
		// engine.
		for (int i = 0; i < 9; i++)
		{
			c.KickStartEngine();
			Engine.Frame();
		}
		Assert.True(c.darkCloud && c.noPower);
		c.KickStartEngine();
		Assert.False(c.darkCloud || c.noPower || c.engineStallUI.activeSelf);
		Assert.True(c.turnAroundButton.activeSelf);
		// After the restart the stall bar's maximum is raised from 10 to 15 and refilled.
		Assert.Equal(15, stall.valueMax);
		Assert.Equal(15, stall.valueCurrent);
		Assert.Equal("engineBackOn", Voice);
		// Dam water stalls the engine exactly as a dark cloud does.
		Engine.Trigger(Scenes.chopperBody, Thing("DamWater"));
		Assert.True(c.darkCloud);
		Assert.Equal(0, stall.valueCurrent);
	}

	[Fact]
	public void AltitudeAndGreyCloudWarnAndBurnFuel()
	{
		var c = Level();
		var alt = Thing("WarningAltitude");
		var grey = Thing("GreyCloud");
		// One second in the altitude warning burns 2 fuel (100 to 98). Half a second in the grey
		// cloud burns another 2 (98 to 96), so the cloud burns fuel twice as fast.
		Stay(alt, 4, .25f);
		Assert.True(c.warningSign.activeSelf);
		Assert.Equal("criticalDescend", Voice);
		Assert.Equal(98, Fuel.valueCurrent);
		Engine.Trigger(Scenes.chopperBody, alt, "Exit");
		Assert.False(c.warningSign.activeSelf);
		Stay(grey, 2, .25f);
		Assert.True(c.alarmDanger.activeSelf);
		Assert.Equal(96, Fuel.valueCurrent);
		Engine.Trigger(Scenes.chopperBody, grey, "Exit");
		Assert.False(c.alarmDanger.activeSelf);
	}

	[Fact]
	public void TurnAroundAlternatesButNotOnTheGround()
	{
		var c = Level();
		var anim = c.GetComponent<Animation>();
		// Two presses in a row leave the left turn playing.
		c.TurnAroundButton();
		c.TurnAroundButton();
		Assert.True(anim.IsPlaying("HeliTurnLeft"));
		// Eleven frames of 0.2 s, 2.2 s in all, let the turn finish before the next press.
		Frames(11, .2f);
		var t = c.transform;
		// At height 1.5 the chopper counts as on the ground, so the press leaves the last turn
		// unchanged.
		t.position = new Vector3(0, 1.5f, 0);
		c.TurnAroundButton();
		Assert.True(anim.IsPlaying("HeliTurnLeft"));
		t.position = Vector3.up * 10;
		c.TurnAroundButton();
		Assert.True(anim.IsPlaying("HeliTurnRight"));
		Frames(11, .2f);
		t.position = new Vector3(0, 1.5f, 0);
		c.TurnAroundButton();
		Assert.True(anim.IsPlaying("HeliTurnRight"));
	}

	[Fact]
	public void TiltOnlyChopperFliesUnloadsAtBaseAndExplodes()
	{
		Scenes.RescueLevel();
		var h = Scenes.chopper;
		// The regular chopper is switched off so that only the tilt-only chopper flies; its
		// prefabs and base marker are reused below.
		h.gameObject.SetActive(false);
		var o = Scenes.Obj("Acce", tag: "Player");
		o.transform.position = Vector3.up * 10;
		o.AddComponent<Rigidbody>().useGravity = false;
		o.AddComponent<AudioSource>();
		o.AddComponent<Animation>();
		var body = Scenes.Box(o, new Vector3(4, 2, 2));
		var a = o.AddComponent<CsharpChopperAcce>();
		Scenes.Clips(a);
		(a.xMin, a.xMax, a.yMax, a.XForce, a.YForce) = (-100, 100, 50, 10, 10);
		a.smoke = Scenes.Obj("Smoke", o).AddComponent<ParticleSystem>();
		a.dustCloud = Scenes.Obj("Dust", o).AddComponent<ParticleSystem>();
		a.HelicopterModel = Scenes.Obj("Model", o);
		a.crashModel = Scenes.Obj("CrashModel", o, false);
		a.warningSign = Scenes.Obj("Warning", o, false);
		a.engineStallUI = Scenes.Obj("StallUI", o, false);
		(a.shipExplosions, a.waterSplash, a.RescuedPrefab, a.basePos) = (h.shipExplosions, h.waterSplash, h.RescuedPrefab, h.basePos);
		a.GUI = Scenes.menu;
		Engine.SetAcceleration(new Vector3(0, 0, -1));
		// One frame with flat acceleration before tilting, so that the movement measured
		// afterwards comes from the tilt alone.
		Engine.Frame();
		Engine.SetAcceleration(new Vector3(.3f, .5f, -.8f));
		Frames(30);
		Assert.True(o.transform.position.x > .5f && o.transform.position.y > 10.3f);
		Assert.Equal(99, Fuel.valueCurrent);
		// Two civilians in total, so saving one does not end the level in a win.
		Scenes.menu.totalCivilian = 2;
		a.CivilianOnBoard();
		// A gentle landing on the base ground, 0.5 units per second upward, unloads the passenger.
		Engine.Collide(body, Scenes.baseGround, Vector3.up * .5f);
		Assert.Equal(0, Scenes.passengers.valueCurrent);
		Frames(60);
		Assert.NotNull(GameObject.Find("Rescued(Clone)"));
		Assert.Equal(1, Scenes.menu.civilianSaved);
		// Empty fuel spins the crash once; a hard hit, then no health, explode once.
		Fuel.valueCurrent = 0;
		Frames(2);
		var yaw = o.transform.localEulerAngles.y;
		Frames(5);
		Assert.Equal(yaw, o.transform.localEulerAngles.y);
		// Tagging the prefab lets the test count explosion clones by tag; exactly one must remain
		// after both the hard hit and zero health.
		a.shipExplosions.tag = "Explosion";
		Engine.Collide(body, Scenes.baseGround, Vector3.up * 10);
		Health.valueCurrent = 0;
		Assert.True(a.crashModel.activeSelf);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Frames(110);
		Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
		Assert.True(Scenes.menu.loseMenu.activeSelf && a.smoke.isPlaying);
	}

	[Fact]
	public void TestControllersMoveByKeyboardAxes()
	{
		var h = Scenes.Obj("Heli");
		h.transform.position = Vector3.up * 10;
		Scenes.Box(h, Vector3.one);
		h.AddComponent<Rigidbody>().useGravity = false;
		h.AddComponent<Animation>();
		h.AddComponent<HeliConrolTest>();
		// Ten frames with both axes at 1 leave this controller at exactly (2, -2, 0): it moves
		// right for Horizontal and down for a positive Vertical.
		var k = Make<HeliControl2>();
		Engine.SetAxis("Horizontal", 1);
		Engine.SetAxis("Vertical", 1);
		Frames(10);
		Assert.True(h.transform.position.x > 0 && h.transform.position.y < 10);
		Assert.Equal(new Vector3(2, -2, 0), k.transform.position);
	}

	[Fact]
	public void CollisionDamageByThresholdTagAndPower()
	{
		var c = Level();
		int Hit(string tag, float v)
		{
			// Health is reset to 500 before every hit and no frame runs in between, so damage
			// above 100 can still be measured.
			Health.valueCurrent = 500;
			Engine.Collide(Scenes.chopperBody, Thing(tag, false), Vector3.up * v);
			return 500 - Health.valueCurrent;
		}
		// Walls do nothing at 8.9, take 45 at 9 and 155 at 10. NoCollision, Casualty and Hook
		// never hurt. An Obstacle at 1 and the Train at 0.1 take 110 each.
		Assert.Equal(new[] { 0, 45, 155, 0, 0, 0, 110, 110 }, new[] { Hit("Wall", 8.9f), Hit("Wall", 9), Hit("Wall", 10),
			Hit("NoCollision", 20), Hit("Casualty", 20), Hit("Hook", 20), Hit("Obstacle", 1), Hit("Train", .1f) });
		// Without power, a wall hurts from a speed of 1 (110), a casualty still does nothing, and
		// an obstacle at 10 takes 375.
		c.noPower = true;
		Assert.Equal(new[] { 0, 110, 0, 375 }, new[] { Hit("Wall", .9f), Hit("Wall", 1), Hit("Casualty", 1), Hit("Obstacle", 10) });
	}

	[Fact]
	public void FireAndGasFireTakeHealthPerHalfSecond()
	{
		var c = Level();
		var fire = Thing("Fire");
		// Three stays of 0.3 s, 0.9 s in all, take 5 health in fire (100 to 95). One 0.3 s stay in
		// gas fire takes 15 (95 to 80).
		Stay(fire, 3, .3f);
		Assert.Equal(95, Health.valueCurrent);
		Assert.True(c.alarmDanger.activeSelf);
		Engine.Trigger(Scenes.chopperBody, fire, "Exit");
		Assert.False(c.alarmDanger.activeSelf);
		Stay(Thing("GasFire"), 1, .3f);
		Assert.Equal(80, Health.valueCurrent);
	}

	[Fact]
	public void HealthSetsSmokeSparksAndAlarmAndIsCappedAt100()
	{
		var c = Level();
		// Health at 50 shows light smoke only. At 20 it shows heavy smoke, sparks and the alarm.
		// At 150 it is cut back to 100.
		Health.valueCurrent = 50;
		Engine.Frame();
		Assert.True(c.lightSmoke.isPlaying);
		Assert.False(c.smoke.isPlaying || c.alarmDanger.activeSelf);
		Health.valueCurrent = 20;
		Engine.Frame();
		Assert.True(c.smoke.isPlaying && c.sparks.isPlaying && c.alarmDanger.activeSelf);
		Assert.False(c.lightSmoke.isPlaying);
		Assert.Equal("weCantTakeMuchMore", Voice);
		Health.valueCurrent = 150;
		Engine.Frame();
		Assert.Equal(100, Health.valueCurrent);
		Assert.False(c.smoke.isPlaying || c.sparks.isPlaying);
	}

	[Fact]
	public void EmptyFuelCrashesAndOceanLoses()
	{
		var c = Level();
		// With one unit left and 30 frames burning one unit, the tank runs dry during this run.
		Fuel.valueCurrent = 1;
		Engine.SetAxis("Horizontal", 1);
		Frames(30);
		Assert.True(c.haveFuel && c.noPower && c.lowFuelText.activeSelf);
		Assert.Equal("maydayMaydayMayday", Voice);
		// The crash spin ends facing 240 degrees about y; the 1 is the number of decimal places
		// compared.
		Assert.Equal(240, c.transform.localEulerAngles.y, 1);
		// Touching the ocean switches from the repeated mayday to a single one, shows the crash
		// model and makes a splash.
		Engine.Trigger(Scenes.chopperBody, Thing("Ocean"));
		Assert.Equal("mayday", Voice);
		Assert.True(c.crashModel.activeSelf && c.disableControl);
		Assert.NotNull(GameObject.Find("WaterSplash(Clone)"));
		Frames(60);
		Assert.True(Scenes.menu.loseMenu.activeSelf);
	}

	[Fact]
	public void LightningCanEmptyTheStallBarAndASecondDarkCloudDoesNotResetIt()
	{
		var c = Level();
		// With 2 left on the stall bar, a strike that takes 3 empties it and stalls the engine.
		Scenes.stall.valueCurrent = 2;
		Engine.Trigger(Scenes.chopperBody, Thing("Lightning"));
		Engine.Frame();
		Assert.True(c.noPower && c.darkCloud && c.engineDown);
		Assert.Equal(0, Scenes.stall.valueCurrent);
		c.KickStartEngine();
		// After one tap the bar is at 1, and a second dark cloud leaves it there instead of
		// emptying it again.
		Engine.Trigger(Scenes.chopperBody, Thing("DarkCloud"));
		Assert.Equal(1, Scenes.stall.valueCurrent);
	}

	[Fact]
	public void EngineStallBarTakesZKeyAndTaps()
	{
		var bar = Make<EnergyBar>("EngineStall");
		var s = Make<CsEngineStall>();
		Engine.SetKey("z", true);
		Frames(2);
		s.KickStartEngine();
		// Two frames with z held plus one tap leave the bar at 2.
		Assert.Equal(2, bar.valueCurrent);
	}
}
