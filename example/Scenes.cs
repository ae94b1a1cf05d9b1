/*
 * Builds the game's two scenes in code on the stub engine. Each method creates named, tagged
 * objects, adds components, wires their fields to one another, and keeps the key components and
 * colliders in static fields for tests to read. MainMenu sets up menu music, an achievement
 * manager and a canvas that carries the main menu and its settings. RescueLevel builds the four
 * bars, the audio manager, the in-game menu, the base ground, the chopper with its hook and player
 * zone, the achievements, the timer and one soldier with a rope. Order matters in RescueLevel: the
 * audio manager and menu must exist before the chopper, whose fields point at them, and the hook
 * must exist before the soldier that holds it.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, as Unity's editor would hold them: the objects, components and field values of the
/// main menu and of a rescue level. Clips, textures and prefabs are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Filled by MainMenu; every call replaces them with components on newly created objects.
	/// </summary>
	public static CsMainMenu mainMenu;
	public static CsMainMenuSettings settings;
	public static AchievementManager achievements;

	/// <summary>
	/// Filled by RescueLevel; a second call overwrites them and leaves the earlier objects in
	/// place, unreferenced by these fields.
	/// </summary>
	public static CsharpChopper chopper;
	public static CsInGameMenu menu;
	public static CsAudioManager audioManager;
	public static CsTypeAchievement achievement;
	public static CsTimer timer;
	public static CsSoldierRope soldier;
	public static EnergyBar health, fuel, passengers, stall;
	public static Collider chopperBody, hook, playerZone, soldierBody, baseGround;

	/// <summary>
	/// Creates an object with a name and tag, optionally under a parent, and leaves it active or
	/// inactive; every scene object here is made through this.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		// Parenting keeps the world position, and a new object sits at the origin, so a child ends
		// up with its local position equal to the parent's position negated: under the chopper at
		// (0, 10, 0) it gets (0, -10, 0) until a caller sets localPosition.
		if (parent != null) o.transform.parent = parent.transform;
		// An inactive parent also hides every child, so menus created with active false take their
		// buttons out of play together.
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The size is in local units; BoxCollider bounds in the stub multiply it by the object's
	/// localScale.
	/// </summary>
	public static BoxCollider Box(GameObject o, Vector3 size, bool trigger = false)
	{
		var box = o.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Gives every clip field of the component a blank clip named after the field.</summary>
	public static void Clips(Component c)
	{
		// Only public instance fields of exactly type AudioClip are filled. Each clip holds 22050
		// samples at 44100 Hz, which is half a second of mono audio. Because the clip is named
		// after its field, tests can tell which clip was played from the clip's name alone.
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, AudioClip.Create(f.Name, 22050, 1, 44100, false));
	}

	public static void MainMenu()
	{
		var music = Obj("MenuMusic");
		// The music source is playing before CsMainMenuMusic is added to the same object.
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<CsMainMenuMusic>();

		// Both the name and the tag are AchievementManager, so the manager can be found either
		// way.
		var manager = Obj("AchievementManager", tag: "AchievementManager");
		achievements = manager.AddComponent<AchievementManager>();
		achievements.achievementMenu = Obj("AchievementMenu", manager, false);
		achievements.achievementEarned = Obj("AchievementEarned", manager, false);
		// The label Text sits on the earned popup itself, so it is hidden whenever that popup is.
		achievements.achievementLabel = achievements.achievementEarned.AddComponent<Text>();

		var canvas = Obj("Canvas");
		mainMenu = canvas.AddComponent<CsMainMenu>();
		mainMenu.audio = canvas.AddComponent<AudioSource>();
		Clips(mainMenu);
		mainMenu.canvas = Obj("Menu", canvas);
		mainMenu.credits = Obj("Credits", canvas, false);
		mainMenu.creditsContinued = Obj("CreditsContinued", canvas, false);
		mainMenu.creditsLastPart = Obj("CreditsLastPart", canvas, false);

		// The settings component shares the canvas object with CsMainMenu, and all four of its
		// toggles are children of the hidden settings menu.
		settings = canvas.AddComponent<CsMainMenuSettings>();
		settings.settingMenu = Obj("Settings", canvas, false);
		settings.difficultyNormalActive = Obj("Normal", settings.settingMenu);
		settings.difficultyHardActive = Obj("Realistic", settings.settingMenu);
		settings.joystickActive = Obj("Joystick", settings.settingMenu);
		settings.tiltActive = Obj("Tilt", settings.settingMenu);
	}

	/// <summary>
	/// The same string serves as the object's name and its tag, and the bar starts with the given
	/// current and max values.
	/// </summary>
	static EnergyBar Bar(string tag, int current, int max)
	{
		var bar = Obj(tag, tag: tag).AddComponent<EnergyBar>();
		bar.valueCurrent = current;
		bar.valueMax = max;
		return bar;
	}

	static ParticleSystem Particles(string name, GameObject parent) => Obj(name, parent).AddComponent<ParticleSystem>();

	/// <summary>A soldier waits on the ground at x = 20; the chopper starts above its base at x = 0.</summary>
	public static void RescueLevel()
	{
		// Health and fuel start full at 100 and the stall bar at 10 of 10. Passengers start at 0
		// of 1, which matches the single soldier placed below.
		health = Bar("HealthBar", 100, 100);
		fuel = Bar("FuelBar", 100, 100);
		passengers = Bar("PassengerOnboard", 0, 1);
		stall = Bar("EngineStall", 10, 10);

		var sound = Obj("AudioManager");
		audioManager = sound.AddComponent<CsAudioManager>();
		// Two separate sources, so a voice clip and the background track can play at the same
		// time; Clips runs only after both exist.
		audioManager.audio = sound.AddComponent<AudioSource>();
		audioManager.backgroundAudio = sound.AddComponent<AudioSource>();
		Clips(audioManager);

		var ui = Obj("InGameMenu");
		menu = ui.AddComponent<CsInGameMenu>();
		menu.audio = ui.AddComponent<AudioSource>();
		Clips(menu);
		menu.audioManager = audioManager;
		// One civilian, the soldier built at the end of this method.
		menu.totalCivilian = 1;
		// No fires burn in this level, so the count of fires put out never completes it.
		menu.totalFire = -1;
		// Every menu panel except the joystick controller and the two radar objects starts hidden.
		menu.pauseMenu = Obj("PauseMenu", ui, false);
		menu.winMenu = Obj("WinMenu", ui, false);
		menu.loseMenu = Obj("LoseMenu", ui, false);
		menu.controller = Obj("Joystick", ui);
		menu.controlChoice = Obj("ControlChoice", ui, false);
		menu.knobJoystickGreen = Obj("JoystickGreen", menu.controlChoice);
		menu.knobJoystickRed = Obj("JoystickRed", menu.controlChoice);
		menu.knobTiltGreen = Obj("TiltGreen", menu.controlChoice);
		menu.knobTiltRed = Obj("TiltRed", menu.controlChoice);
		menu.radarCasualty = Obj("RadarCasualty", ui);
		menu.radarBase = Obj("RadarBase", ui);

		var ground = Obj("Base", tag: "Base");
		// The box is 1 high and centred at y = -0.5, so its top face is the ground plane at y = 0;
		// it spans x and z from -5 to 5.
		ground.transform.position = new Vector3(0, -0.5f, 0);
		baseGround = Box(ground, new Vector3(10, 1, 10));

		var heli = Obj("Chopper", tag: "Player");
		heli.transform.position = new Vector3(0, 10, 0);
		var body = heli.AddComponent<Rigidbody>();
		// With gravity off, the stub Rigidbody moves the chopper only by forces the chopper's own
		// script adds.
		body.mass = 1000;
		body.useGravity = false;
		chopperBody = Box(heli, new Vector3(4, 2, 2));
		heli.AddComponent<Animation>();
		var engine = heli.AddComponent<AudioSource>();
		chopper = heli.AddComponent<CsharpChopper>();
		chopper.audio = engine;
		// The chopper plays interface sounds through the menu's source, which is why the menu is
		// built first.
		chopper.audioGui = menu.audio;
		Clips(chopper);
		// The flight box is x from -100 to 100 and y from 0 to 50; tests check that a chopper
		// placed at (500, 60) ends up at x 100, y 50.
		chopper.xMin = -100;
		chopper.xMax = 100;
		chopper.yMin = 0;
		chopper.yMax = 50;
		chopper.HelicopterModel = Obj("Model", heli);
		chopper.crashModel = Obj("CrashModel", heli, false);
		chopper.smoke = Particles("Smoke", heli);
		chopper.sparks = Particles("Sparks", heli);
		chopper.lightSmoke = Particles("LightSmoke", heli);
		chopper.dustCloudHolder = Obj("DustHolder", heli, false);
		chopper.dustCloud = Particles("Dust", chopper.dustCloudHolder);
		chopper.alarmDanger = Obj("Alarm", heli, false);
		chopper.helicopterLightningHit = Obj("LightningHit", heli, false);
		chopper.lowFuelText = Obj("LowFuel", ui, false);
		chopper.warningSign = Obj("WarningSign", ui, false);
		chopper.engineStallUI = Obj("EngineStallUI", ui, false);
		chopper.turnAroundButton = Obj("TurnAround", ui);
		// The glitch filter lives on its own Camera object and starts disabled.
		chopper.glitchShake = Obj("Camera").AddComponent<CameraFilterPack_FX_Glitch1>();
		chopper.glitchShake.enabled = false;
		chopper.shipExplosions = Engine.Prefab("Explosion");
		chopper.waterSplash = Engine.Prefab("WaterSplash");
		chopper.thunderHit = Engine.Prefab("ThunderHit");
		chopper.RescuedPrefab = Engine.Prefab("Rescued");
		// A bare marker at the origin, which is straight above the base ground.
		chopper.basePos = Obj("BasePosition").transform;
		chopper.audioManager = audioManager;
		// A two-way link: the chopper reports to the menu, and the menu reaches back to the
		// chopper.
		chopper.GUI = menu;
		menu.chopper = chopper;

		var hookObject = Obj("Hook", heli, tag: "Hook");
		// Obj placed the hook at the world origin, giving it a local (0, -10, 0). This line moves
		// it to local (0, -7, 0), which puts it at world (0, 3, 0) while the chopper is at y = 10.
		hookObject.transform.localPosition = new Vector3(0, -7, 0);
		hook = Box(hookObject, Vector3.one, true);
		// The player zone is a trigger of the same 4 by 2 by 2 size as the chopper's solid body.
		playerZone = Box(Obj("PlayerZone", heli, tag: "PlayerZone"), new Vector3(4, 2, 2), true);

		var achievementObject = Obj("Achievements");
		achievement = achievementObject.AddComponent<CsTypeAchievement>();
		foreach (var f in typeof(CsTypeAchievement).GetFields())
			if (f.FieldType == typeof(string)) f.SetValue(achievement, f.Name.Substring("achievement".Length));
		achievement.healthBar = health;
		achievement.fuelBar = fuel;
		achievement.chopper = chopper;
		achievement.GUI = menu;
		// The chopper, the menu and the achievement component all share this one
		// CsTypeAchievement.
		chopper.achievementType = achievement;
		menu.achievementType = achievement;

		timer = Obj("Timer").AddComponent<CsTimer>();
		timer.GUI = menu;
		// The timer has its own AudioSource on its own object, so timer sounds do not cut off the
		// chopper or menu sounds.
		timer.audio = timer.gameObject.AddComponent<AudioSource>();
		Clips(timer);
		timer.starGold = Obj("StarGold", ui, false);
		timer.starSilver = Obj("StarSilver", ui, false);
		timer.starBronze = Obj("StarBronze", ui, false);

		var rope = Obj("Rope", tag: "logicRope").AddComponent<LogicRopeWithCoil>();
		var man = Obj("Soldier", tag: "Casualty");
		// The soldier's 2-high box is centred at y = 1, so its feet rest at y = 0, which is 20
		// units along x from the chopper's start.
		man.transform.position = new Vector3(20, 1, 0);
		man.AddComponent<Animator>();
		soldierBody = Box(man, new Vector3(1, 2, 1));
		soldier = man.AddComponent<CsSoldierRope>();
		// The soldier holds the hook object, not its collider.
		soldier.hook = hookObject;
		soldier.GUI = menu;
		soldier.ropeSystem = rope;
		soldier.liferaft = Obj("Liferaft");
		soldier.flare = Obj("Flare");
	}
}
