/*
 * Plays whole missions on the rescue level built by Scenes: soldiers and debris are hooked and
 * unloaded, deaths lead to a loss, water puts out fire, and stars, achievements and gauges
 * respond. Helpers make tagged trigger boxes, inactive UI placeholders, the board sequence and a
 * landing. Contacts pass a relative velocity to Engine.Collide, and some outcomes depend on that
 * size: 10 against the ground kills, while 9.9 and debris at 20 do not. Frame counts matter
 * because unloading, death and prompts wait a number of frames before acting.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class MissionTests : World
{
	/// <summary>
	/// The tag doubles as the name. Boxes are triggers unless `trigger` is false.
	/// </summary>
	static Collider Box(string tag, bool trigger = true) => Scenes.Box(Scenes.Obj(tag, tag: tag), Vector3.one, trigger);
	static GameObject Off() => Scenes.Obj("UI", active: false);

	/// <summary>
	/// The hook has to catch the man one frame before he reaches the player zone, or boarding does
	/// not happen.
	/// </summary>
	static void Board(Collider man)
	{
		Engine.Trigger(Scenes.hook, man);
		Engine.Frame();
		Engine.Trigger(man, Scenes.playerZone);
	}

	static void Land(int frames = 60)
	{
		// Touches down at an upward speed of 0.5, gentle enough to unload, then runs the frames
		// that the unloading needs.
		Engine.Collide(Scenes.chopperBody, Scenes.baseGround, Vector3.up * 0.5f);
		Frames(frames);
	}

	[Fact]
	public void RescueHooksSoldiersAboardAndUnloadsOneASecondToWin()
	{
		Scenes.RescueLevel();
		Scenes.menu.totalCivilian = 2;
		var second = Object.Instantiate(Scenes.soldier, new Vector3(25, 1, 0), Quaternion.identity);
		Engine.Frame();
		foreach (var man in new[] { Scenes.soldier, second })
		{
			Engine.Trigger(Scenes.hook, man.GetComponent<Collider>());
			Engine.Frame();
			// A hooked soldier snaps to the hook. Reaching the player zone deactivates him and
			// adds him to the passenger bar.
			Assert.Equal(Scenes.hook.transform.position, man.transform.position);
			Engine.Trigger(man.GetComponent<Collider>(), Scenes.playerZone);
			Assert.False(man.gameObject.activeSelf);
		}
		Assert.Equal(2, Scenes.passengers.valueCurrent);
		// After 45 landed frames one passenger is off but not yet counted as saved. By 10 frames
		// later he is counted, and only after 50 more, with both saved, does the win menu show.
		Land(45);
		Assert.Equal((1, 0), (Scenes.passengers.valueCurrent, Scenes.menu.civilianSaved));
		Frames(10);
		Assert.Equal(1, Scenes.menu.civilianSaved);
		Assert.False(Scenes.menu.winMenu.activeSelf);
		Frames(50);
		Assert.Equal((0, 2), (Scenes.passengers.valueCurrent, Scenes.menu.civilianSaved));
		Assert.True(Scenes.menu.winMenu.activeSelf);
	}

	[Fact]
	public void FireHardHitTrainOrSunkRaftKillsTheSoldierAndLoses()
	{
		// Four ways to kill: a Fire trigger, a ground hit at speed 10, a non-trigger Train hit,
		// and destroying the soldier's liferaft.
		var deaths = new System.Action<Collider>[]
		{
			s => Engine.Trigger(s, Box("Fire")),
			s => Engine.Collide(s, Scenes.baseGround, Vector3.up * 10),
			s => Engine.Collide(s, Box("Train", false), Vector3.up),
			s => Object.Destroy(Scenes.soldier.liferaft),
		};
		foreach (var kill in deaths)
		{
			// Each case starts from a fresh engine and level so that earlier deaths do not carry
			// over.
			Engine.Reset();
			Scenes.RescueLevel();
			Engine.Frame();
			kill(Scenes.soldierBody);
			// The loss is delayed. There is no lose menu after 190 frames, but by 210 both it and
			// the Death animator flag are set.
			Frames(190);
			Assert.False(Scenes.menu.loseMenu.activeSelf);
			Frames(20);
			Assert.True(Scenes.soldier.GetComponent<Animator>().GetBool("Death"));
			Assert.True(Scenes.menu.loseMenu.activeSelf);
		}
	}

	[Fact]
	public void HookHoldsOneSoldierAtATimeAndSoftOrDebrisHitsSpareHim()
	{
		Scenes.RescueLevel();
		var second = Object.Instantiate(Scenes.soldier, new Vector3(25, 1, 0), Quaternion.identity);
		var body = second.GetComponent<Collider>();
		Engine.Frame();
		Engine.Trigger(Scenes.hook, Scenes.soldierBody);
		// While the first soldier hangs on the hook, a second one is neither fixed nor boarded.
		Engine.Trigger(Scenes.hook, body);
		Engine.Trigger(body, Scenes.playerZone);
		Assert.False(second.positionFix);
		Assert.Equal(0, Scenes.passengers.valueCurrent);
		Engine.Frame();
		Engine.Trigger(Scenes.soldierBody, Scenes.playerZone);
		// Once the first has boarded, the hook is free and takes the second.
		Engine.Trigger(Scenes.hook, body);
		Assert.True(second.positionFix);
		// Debris at 20 and ground at 9.9 are both below what kills him, so no loss follows.
		Engine.Collide(body, Box("Debris", false), Vector3.up * 20);
		Engine.Collide(body, Scenes.baseGround, Vector3.up * 9.9f);
		Frames(250);
		Assert.False(Scenes.menu.loseMenu.activeSelf);
	}

	[Fact]
	public void DebrisHangsWeighsDropsAndWinsAtTheBaseDoor()
	{
		Scenes.RescueLevel();
		var debris = Make<CsDebris>("Debris");
		debris.hook = Scenes.hook.gameObject;
		debris.chopper = Scenes.chopper.gameObject;
		debris.GUI = Scenes.menu;
		var box = Scenes.Box(debris.gameObject, Vector3.one);
		var body = Scenes.chopper.GetComponent<Rigidbody>();
		// A second, free piece leaves the carried one's weight alone.
		Object.Instantiate(debris, Vector3.right * 30, Quaternion.identity);
		Engine.Frame();
		// Three ways to drop: a hard ground hit, the detach button, and the Jump button. Jump is
		// released each round so the next pickup is not dropped at once.
		foreach (var drop in new System.Action[] {
			() => Engine.Collide(box, Scenes.baseGround, Vector3.up * 10), debris.DetachButton, () => Engine.SetButton("Jump", true) })
		{
			Engine.Trigger(Scenes.hook, box);
			Engine.Frame();
			Assert.Equal(Scenes.hook.transform.position, debris.transform.position);
			// Carrying debris doubles the chopper mass from 1000 to 2000, and every drop restores
			// it.
			Assert.Equal(2000f, body.mass);
			drop();
			Engine.Frame();
			Assert.Null(debris.transform.parent);
			Engine.SetButton("Jump", false);
			Engine.Frame();
			Assert.Equal(1000f, body.mass);
		}
		Engine.Trigger(Scenes.hook, box);
		Assert.True(debris.positionFix);
		// Debris delivered to the base door counts toward the win shown after landing.
		Engine.Trigger(box, Box("baseDoor"));
		Land();
		Assert.True(Scenes.menu.winMenu.activeSelf);
	}

	[Fact]
	public void TankFillsInTheOceanAndItsWaterPutsOutTheFireToWin()
	{
		Scenes.RescueLevel();
		Scenes.menu.totalFire = 1;
		var drop = Engine.Prefab("Water");
		drop.tag = "Water";
		drop.AddComponent<JS_WaterDestroy>();
		var tank = Make<JS_Watertank>();
		tank.gameObject.AddComponent<AudioSource>();
		var box = Scenes.Box(tank.gameObject, Vector3.one);
		tank.hook = Scenes.hook.gameObject;
		tank.water = drop.transform;
		tank.waterBucket = tank.transform;
		var fire = Make<CsFireModel>("Fire");
		var bar = Make<EnergyBar>();
		(fire.GUI, fire.achievement, fire.FireEnergyBar) = (Scenes.menu, Scenes.achievement, bar);
		Engine.Frame();
		Engine.Trigger(Scenes.hook, box);
		// With Jump held the tank drops to (0, 3, -0.5) and pours nothing until it has touched the
		// Ocean.
		Engine.SetButton("Jump", true);
		Frames(2);
		Assert.Equal(new Vector3(0, 3, -0.5f), tank.transform.position);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Water"));
		Engine.Trigger(box, Box("Ocean"));
		Frames(70);
		var water = GameObject.FindGameObjectsWithTag("Water");
		// Seventy frames in the ocean yield exactly five drops. Four particle hits then put the
		// fire out and each counter rises to 1.
		Assert.Equal(5, water.Length);
		foreach (var w in water[..4]) w.SendMessage("OnParticleCollision", fire.gameObject);
		Frames(2);
		Assert.True(fire == null);
		Assert.Equal((1, 1, 1), (Scenes.menu.fireExtinguished, bar.valueCurrent, PlayerPrefs.GetInt("fireExtinguished")));
		Land();
		Assert.True(Scenes.menu.winMenu.activeSelf);
	}

	[Fact]
	public void JsWaterSpraysWhileHeldAndJsFireHurtsOnlyThePlayer()
	{
		var drop = Engine.Prefab("Drop");
		drop.tag = "Water";
		drop.AddComponent<JS_WaterDestroy>();
		var hose = Make<JS_Water>();
		(hose.water, hose.cube) = (drop.transform, hose.transform);
		var player = Make<JS_FireDestroy>("Player");
		var other = Make<JS_FireDestroy>();
		var fire = Scenes.Box(Make<JS_FireDamage>().gameObject, Vector3.one, true);
		Engine.Frame();
		Engine.SetButton("Fire1", true);
		// Holding Fire1 for one frame sprays ten drops.
		Engine.Frame();
		Engine.SetButton("Fire1", false);
		Engine.Frame();
		var water = GameObject.FindGameObjectsWithTag("Water");
		Assert.Equal(10, water.Length);
		water[0].SendMessage("OnParticleCollision", other.gameObject);
		Engine.Trigger(fire, Scenes.Box(player.gameObject, Vector3.one));
		Engine.Trigger(fire, Scenes.Box(other.gameObject, Vector3.one));
		// The expected 50 and 75 show a fire trigger and a water drop hitting each object
		// differently. Three more drops, four in all, remove the non-player while the player
		// remains.
		Assert.Equal((50, 75), (player.curHealth, other.curHealth));
		foreach (var w in water[1..4]) w.SendMessage("OnParticleCollision", other.gameObject);
		Engine.Frame();
		Assert.True(other == null && player != null);
	}

	[Fact]
	public void RappelSlidesDownTheRopeFromItsStartToItsEnd()
	{
		var man = Make<CsSlideDownRope>();
		man.ropeStart = Scenes.Obj("Start").transform;
		man.ropeStart.position = new Vector3(1, 10, 0);
		man.rope = Scenes.Obj("Rope").transform;
		man.rope.position = new Vector3(2, 5, 0);
		man.endPos = Scenes.Obj("End").transform;
		Engine.Frame();
		// Spawn places the man at the rope start. Touching RopeStart starts the slide, which
		// reaches the rope's point (2,5,0) after 25 frames and ends near ground level 30 frames
		// later.
		man.Spawn();
		Assert.Equal(man.ropeStart.position, man.transform.position);
		Engine.Trigger(Scenes.Box(man.gameObject, Vector3.one), Box("RopeStart"));
		Frames(25);
		Assert.Equal(new Vector3(2, 5, 0), man.transform.position);
		Frames(30);
		Assert.InRange(man.transform.position.y, 0f, 0.3f);
	}

	[Fact]
	public void CompletedMissionEarnsBronzeSilverOrGoldInTheProfile()
	{
		// Each tuple is fuel, health and expected stars. The score is fuel + health, so 99 gives
		// bronze only and 100 gives silver. The gold case also collects both red stars.
		foreach (var (fuel, health, stars) in new[] { (49, 50, 1), (50, 50, 2), (100, 100, 3) })
		{
			var level = "S" + stars;
			Engine.RegisterScene(level, Scenes.RescueLevel);
			// A win freezes time, so every round restarts time before loading its level.
			Time.timeScale = 1;
			MadLevel.LoadLevelByName(level);
			(Scenes.fuel.valueCurrent, Scenes.health.valueCurrent) = (fuel, health);
			var t = Scenes.timer;
			t.numberOfRedStar = 2;
			var red = Make<CsStar>();
			(red.score, red.starGameObject, red.goldStarUI) = (t, red.gameObject, Off());
			var backup = Make<CsGoldStarBackUp>();
			(backup.score, backup.starGameObject, backup.goldStarUI) = (t, backup.gameObject, Off());
			Engine.Frame();
			if (stars == 3)
			{
				// The red star is collected by the chopper and the backup by a GoldStarCollider.
				// Each shows its gold UI and hides itself, bringing redStar to 2.
				Engine.Trigger(Scenes.Box(red.gameObject, Vector3.one, true), Scenes.chopperBody);
				Engine.Trigger(Scenes.Box(backup.gameObject, Vector3.one, true), Box("GoldStarCollider"));
				Assert.Equal(2, t.redStar);
				Assert.True(red.goldStarUI.activeSelf && backup.goldStarUI.activeSelf);
				Assert.False(red.gameObject.activeSelf || backup.gameObject.activeSelf);
			}
			Board(Scenes.soldierBody);
			Land();
			Assert.Equal(fuel + health, t.score);
			for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, MadLevelProfile.GetLevelBoolean(level, "star_" + i));
			Assert.Equal((stars >= 2, stars == 3), (t.starSilver.activeSelf, t.starGold.activeSelf));
		}
	}

	[Fact]
	public void TenthRescueAndALowHealthWinEarnTheirAchievementsOnce()
	{
		Engine.RegisterScene("MainMenu", Scenes.MainMenu);
		foreach (var level in new[] { "R1", "R2" })
		{
			Engine.RegisterScene(level, Scenes.RescueLevel);
			MadLevel.levels.Add(new MadLevel.Entry(level, MadLevel.Type.Level));
		}
		MadLevel.LoadLevelByName("MainMenu");
		Engine.Frame();
		// Nine saved before this mission, so this rescue is the tenth. Landing with health 5 earns
		// the low-health achievement.
		PlayerPrefs.SetInt("casualtySaved", 9);
		MadLevel.LoadLevelByName("R1");
		Engine.Frame();
		Board(Scenes.soldierBody);
		Scenes.health.valueCurrent = 5;
		Land();
		Assert.Equal(10, PlayerPrefs.GetInt("casualtySaved"));
		Assert.Equal((0, 1), (Time.timeScale, PlayerPrefs.GetInt("Achievement LowHealth")));
		// The ten-rescue popup appears once the next level loads. When hidden by hand it stays
		// hidden for the next 20 frames.
		Scenes.menu.NextLevel();
		Engine.Frame();
		var earned = Scenes.achievements.achievementEarned;
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement TenRescuedCivilians"));
		Assert.True(earned.activeSelf);
		Assert.Equal("TenRescuedCivilians", Scenes.achievements.achievementLabel.text);
		earned.SetActive(false);
		Frames(20);
		Assert.False(earned.activeSelf);
	}

	[Fact]
	public void FullChopperPromptsHeadBackAndGaugesShowLowFuelAndStall()
	{
		Scenes.RescueLevel();
		var back = Make<CsFlyBack>();
		(back.casualties, back.flyBackText, back.HomeArrow, back.audioManager) = (Scenes.passengers, Off(), Off(), Scenes.audioManager);
		var gauge = Make<CsGaugeSystem>();
		(gauge.lowFuelLabel, gauge.failureEngineLabel) = (Off(), Off());
		(gauge.health, gauge.fuel, gauge.power) = (Scenes.health, Scenes.fuel, Scenes.stall);
		Engine.Frame();
		Assert.False(back.flyBackText.activeSelf);
		Board(Scenes.soldierBody);
		Engine.Frame();
		// With a soldier aboard, the head-back text and home arrow show. After 155 frames the
		// voice clip has played and CsFlyBack has destroyed itself.
		Assert.True(back.flyBackText.activeSelf && back.HomeArrow.activeSelf);
		Frames(155);
		Assert.Equal("timeToHeadBack", Scenes.audioManager.audio.clip.name);
		Assert.True(back == null);
		Assert.False(gauge.lowFuelLabel.activeSelf || gauge.failureEngineLabel.activeSelf);
		Scenes.fuel.valueCurrent = 20;
		// Fuel 20 turns on the low-fuel label, and the DarkCloud trigger turns on engine failure.
		// Ten kick starts clear the failure label.
		Engine.Trigger(Scenes.chopperBody, Box("DarkCloud"));
		Engine.Frame();
		Assert.True(gauge.lowFuelLabel.activeSelf && gauge.failureEngineLabel.activeSelf);
		for (int i = 0; i < 10; i++) Scenes.chopper.KickStartEngine();
		Engine.Frame();
		Assert.False(gauge.failureEngineLabel.activeSelf);
	}
}
