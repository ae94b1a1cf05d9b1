/*
 * Sets up hazard, scenery, switch, hook and radar scripts by hand or from the rescue scene,
 * advances the shared engine frame by frame, and checks what each script has changed. The small
 * static helpers build named or tagged objects, boxes and vectors, and compare positions and
 * rotations within a tolerance. Each test depends on its order of frames: objects are wired up,
 * the engine steps a set number of frames, and the state is asserted before the next step.
 */
using System;
using UnityEngine;
using Xunit;

public class HazardTests : World
{
	/// <summary>
	/// Builds an object named `name` with no tag; pass `active` false for parts a script is
	/// expected to switch on.
	/// </summary>
	static GameObject O(string name, bool active = true) => Scenes.Obj(name, null, active);
	/// <summary>
	/// The tag doubles as the name, and every call makes a new object, so calling it twice with the
	/// same tag gives two distinct tagged objects.
	/// </summary>
	static GameObject T(string tag) => Scenes.Obj(tag, tag: tag);
	static Collider Box(GameObject o) => Scenes.Box(o, Vector3.one);
	static Collider Box(Component c) => Box(c.gameObject);
	static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();
	static ParticleSystem Fx() => Make<ParticleSystem>();
	static Vector3 P(float x, float y, float z = 0) => new Vector3(x, y, z);
	static Vector3 V(Vector2 v) => P(v.x, v.y);
	/// <summary>
	/// A position counts as equal when it is less than 0.02 units away; the message prints both
	/// vectors.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) => Assert.True((a - b).magnitude < 0.02f, $"{a} != {b}");
	/// <summary>
	/// Contacts made through this helper always pass a zero vector as the third argument; mission
	/// contacts pass larger ones on purpose.
	/// </summary>
	static void Hit(Collider a, Collider b) => Engine.Collide(a, b, Vector3.zero);

	static void Turned(Component c, Vector3 e)
	{
		Quaternion a = c.transform.localRotation, b = Quaternion.Euler(e);
		// q and -q stand for the same rotation, so the absolute dot product is compared with a
		// value just under 1 rather than the quaternions being compared directly.
		Assert.True(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f, c.name);
	}

	[Fact]
	public void TriggeredEvents()
	{
		Scenes.MainMenu();
		Scenes.RescueLevel();
		var am = Scenes.audioManager;
		var heli = Scenes.chopperBody;
		var storm = Make<CsStormTrigger>();
		(storm.storm, storm.preStorm, storm.incomingStorm, storm.audiomanager) = (O("Rain", false), O("Calm"), O("Warning", false), am);
		var shake = Make<CameraFilterPack_FX_EarthQuake>();
		// Starts disabled so that the dam and the mine are each seen turning it on.
		shake.enabled = false;
		var dam = Make<CsDamExplosion>();
		(dam.audioManager, dam.damDamage, dam.earthquakeShake, dam.achievement) = (am, O("Flood", false), shake, Scenes.achievement);
		var mine = Make<CsMineCollapse>();
		(mine.audioManager, mine.earthquakeShake, mine.debrisBlockage, mine.debrisFall, mine.passageOpen) = (am, shake, O("Block", false), O("Fall", false), O("Passage"));
		var bridge = Make<CsTrainFallingTrigger>();
		(bridge.audioManager, bridge.trainSupport) = (am, O("Support"));
		// Every script gets one frame before any trigger fires.
		Engine.Frame();

		Engine.Trigger(Box(storm), heli);
		Engine.Frame();
		Assert.True(am.backgroundAudio.isPlaying && storm.storm.activeSelf && storm.incomingStorm.activeSelf && !storm.preStorm.activeSelf);
		// The warning object must switch itself off within these 160 frames while the rain stays
		// on.
		Frames(160);
		Assert.False(storm.incomingStorm.activeSelf);

		Engine.Trigger(Box(dam), heli);
		Assert.True(dam.damDamage.activeSelf && shake.enabled);
		Assert.Equal("explosion", am.audio.clip.name);
		// The explosion clip plays at once, and 60 frames later it has been replaced by the voice
		// line; the achievement flag is saved by then.
		Frames(60);
		Assert.Equal("theDamIsBreaking", am.audio.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement SurviveDamExplosion"));
		// The dam shuts off the shared shake and deactivates itself. That is why the mine check
		// below, which expects the shake on again, proves something.
		Frames(200);
		Assert.False(shake.enabled || dam.gameObject.activeSelf);

		Engine.Trigger(Box(mine), heli);
		Assert.True(mine.debrisBlockage.activeSelf && mine.debrisFall.activeSelf && shake.enabled && !mine.passageOpen.activeSelf);
		Frames(60);
		Assert.Equal("weCantTakeMuchMore", am.audio.clip.name);
		Frames(500);
		Assert.False(shake.enabled || mine.gameObject.activeSelf);

		// The support box takes two contacts: a Train only plays the small explosion and leaves
		// the support standing, while the chopper body plays the big one and removes it.
		var support = Box(bridge);
		Hit(support, Box(T("Train")));
		Assert.Equal("smallExplosion", am.audio.clip.name);
		Assert.True(bridge.trainSupport.activeSelf);
		Hit(support, heli);
		Assert.Equal("explosion", am.audio.clip.name);
		Assert.False(bridge.trainSupport.activeSelf);
	}

	// Strikes and bursts cycle on their timers; the bolt grows to its end.
	[Fact]
	public void RepeatingHazards()
	{
		var ls = Make<CsLightningStrike>();
		(ls.lightningStrike, ls.ligthningHit, ls.lightningZone, ls.thunderLight) = (Fx(), Fx(), Box(ls), Make<Light>());
		var fb = Make<CsFireBurst>();
		(fb.fireBurst, fb.fireZone, fb.fireLight) = (Fx(), Box(fb), Make<Light>());
		// Off at first, so the assertion after fifteen steps shows that the burst script is what
		// turned it on.
		fb.fireZone.enabled = false;
		var jl = Make<JS_LightningStrike>();
		(jl.lightningStrike, jl.lightningHit, jl.lightningZone) = (Fx(), Fx(), Box(jl));
		var jf = Make<JS_FireBurst>();
		(jf.fireBurst, jf.fireZone) = (Fx(), Box(jf));
		var bolt = Make<JS_Lightning>();
		var line = Add<LineRenderer>(bolt);
		(bolt.origin, bolt.destination, bolt.lineDrawSpeed) = (O("Cloud").transform, O("Ground").transform, 1);
		bolt.destination.position = P(0, -10);

		// Every step in this test passes 0.1 as the second argument. One step draws the bolt a
		// tenth of the way, from the origin at 0 to (0,-1), toward the ground at (0,-10).
		Frames(1, 0.1f);
		Assert.True(ls.lightningZone.enabled && ls.lightningStrike.isPlaying && ls.ligthningHit.isPlaying);
		Assert.Equal(5, ls.thunderLight.intensity);
		Assert.True(fb.fireBurst.isPlaying && !fb.fireZone.enabled);
		Near(line.GetPosition(1), P(0, -1));
		// After 15 steps in all the strike has ended and the thunder light is dimming, the fire
		// zone is live at light intensity 4, and the bolt has reached the ground.
		Frames(14, 0.1f);
		Assert.False(ls.lightningZone.enabled || ls.lightningStrike.isPlaying || ls.ligthningHit.isPlaying);
		Assert.True(ls.thunderLight.intensity < 5);
		Assert.True(fb.fireZone.enabled && fb.fireLight.intensity == 4);
		Near(line.GetPosition(1), P(0, -10));
		Frames(10, 0.1f);
		Assert.True(ls.thunderLight.intensity < 0.1f);
		Assert.False(jl.lightningZone.enabled);
		// The checks fall at cumulative steps 25, 45, 65 and 105. At step 45 the C# strike has
		// started again and the JS strike and fire have fired. At step 65 both fire scripts are
		// idle, and at step 105 the JS fire bursts again.
		Frames(20, 0.1f);
		Assert.True(ls.lightningZone.enabled && ls.lightningStrike.isPlaying);
		Assert.True(jl.lightningZone.enabled && jl.lightningStrike.isPlaying && jl.lightningHit.isPlaying && jf.fireZone.enabled);
		Frames(20, 0.1f);
		Assert.False(fb.fireZone.enabled || fb.fireBurst.isPlaying || jf.fireZone.enabled);
		Frames(40, 0.1f);
		Assert.True(jf.fireZone.enabled && jf.fireBurst.isPlaying);
	}

	// Each scenery script moves, turns or scrolls its object.
	[Fact]
	public void MovingScenery()
	{
		var tornado = Make<CsTornado>();
		tornado.spin = true;
		var flood = Make<CsFlood>();
		(flood.speed, flood.target) = (2, O("Top").transform);
		flood.target.position = P(0, 10);
		var uv = Add<MeshRenderer>(Make<ScrollUV>()).material;
		var kk = Make<k>();
		var kt = Add<MeshRenderer>(kk).material;
		var spun = Make<test>();
		Add<Rigidbody>(spun);
		var boat = Add<Rigidbody>(Make<LifeBoat>());
		var crane = Add<Animation>(Make<JS_Crane>());
		var pignon = Make<CsPignon>();
		pignon.pignon = 90;
		// The prefab is tagged Barrel with gravity off, so each object BarrelExplosion spawns is
		// found by tag and keeps the x it was pushed to.
		var shell = Engine.Prefab("Barrel");
		shell.tag = "Barrel";
		shell.AddComponent<Rigidbody>().useGravity = false;
		Make<BarrelExplosion>().barrel = shell.transform;
		// Expected world positions after the 25 default frames below. The tornado is in both lists
		// because it moves and also spins when `spin` is true.
		var moves = new (Component, Vector3)[] {
			(tornado, P(0, 0, -49.5f)), (flood, P(0, 1)), (Make<JS_Flood>(), P(0, 0.25f)),
			(Make<CsPlaneCrash>(), P(25, 0)), (Make<JS_HeliBackgroundFlying>(), P(-5, 0)), (Make<cubePrefab>(), P(1, 0)) };
		// Expected local Euler angles after the same frames, compared through Turned, so any
		// equivalent quaternion passes.
		var turns = new (Component, Vector3)[] {
			(tornado, P(0, 10)), (pignon, P(0, 0, 45)), (Make<CsSeaKingRotorTail>(), P(-250, 0)),
			(Make<CsDauphinRotorMain>(), P(0, 0, 300)), (Make<JS_RotorSpin>(), P(0, 0, 300)),
			(Make<JS_RotorSpin1>(), P(0, -150)), (Make<JS_HeliScript>(), P(0, 10)),
			(Make<JS_HeliBackRotorScript>(), P(10, 0)), (spun, P(0, 100)), (Make<BarrelDestroy>(), P(2.5f, 0, 2.5f)) };

		Frames(25);
		foreach (var (c, p) in moves) Near(c.transform.position, p);
		foreach (var (c, e) in turns) Turned(c, e);
		Near(V(uv.mainTextureOffset), P(0.25f, 0.25f));
		Near(V(kt.GetTextureOffset("_MainTex")), P(2.5f, 2.5f));
		Assert.True(crane.IsPlaying("Anim_CraneSpin"));
		// The lifeboat script sets the centre of mass exactly, so an exact compare is used.
		Assert.Equal(P(0, 1), boat.centerOfMass);
		var fired = GameObject.FindGameObjectsWithTag("Barrel");
		// One barrel after 25 frames, already moved past x = 1. After 200 more frames there are
		// exactly two, the earlier one included.
		Assert.True(fired.Length == 1 && fired[0].transform.position.x > 1);
		Frames(200);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Barrel").Length);
	}

	// Only a baseDoor removes the cube, any contact the barrel; a cargo ship sinks the raft.
	[Fact]
	public void SceneryContacts()
	{
		var cube = Make<cubePrefab>();
		var barrel = Make<BarrelDestroy>();
		var raft = Make<CsLiferaft>();
		raft.liferaft = Box(raft);
		var rock = Box(O("Rock"));
		Engine.Frame();
		// An untagged rock destroys only the barrel. The cube remains, and the raft collider stays
		// enabled.
		Hit(Box(cube), rock);
		Hit(Box(barrel), rock);
		Hit(raft.liferaft, rock);
		Engine.Frame();
		Assert.True(cube && raft.liferaft.enabled);
		Assert.False(barrel);
		Hit(cube.GetComponent<Collider>(), Box(T("baseDoor")));
		Hit(raft.liferaft, Box(T("CargoShip")));
		Engine.Frame();
		// After a frame, only a baseDoor contact removes the cube, and a CargoShip contact
		// disables the raft's collider.
		Assert.False(cube || raft.liferaft.enabled);
		// The raft object still exists 20 frames after the sinking and is gone 10 frames later.
		Frames(20);
		Assert.True(raft);
		Frames(10);
		Assert.False(raft);
	}

	// Labels and lamp blink on their timers; night vision switches on its button.
	[Fact]
	public void BlinkingAndSwitches()
	{
		var blink = Make<CsWarningBlinking>();
		var ui = Make<CsUIBlink>();
		var flash = Make<CsFlashingLight>();
		var nv = Make<CsNightvision>();
		var cam = Make<UnityStandardAssets.ImageEffects.PostprocessStarter>();
		(blink.warningLabel, ui.warningLabel, flash.lightFlashing) = (O("Label"), O("Label"), O("Lamp", false));
		(nv.nightvisionOn, nv.nightvisionOff, nv.nightvisionCamera) = (O("On"), O("Off", false), cam);

		// Each tuple gives the steps to run, then the expected active state of the warning label,
		// the UI label and the lamp. Steps add up, so the checks fall at 3, 8, 13 and 18 steps of
		// 0.1.
		foreach (var (n, w, u, f) in new[] { (3, false, false, true), (5, true, true, true), (5, true, false, true), (5, false, true, false) })
		{
			Frames(n, 0.1f);
			Assert.Equal((w, u, f), (blink.warningLabel.activeSelf, ui.warningLabel.activeSelf, flash.lightFlashing.activeSelf));
		}
		// By the first check, the frames above have already left On hidden, the camera effect off
		// and Off shown. Each button press followed by a frame flips all three.
		foreach (var on in new[] { true, false, true })
		{
			Assert.Equal((!on, !on, on), (nv.nightvisionOn.activeSelf, cam.enabled, nv.nightvisionOff.activeSelf));
			nv.NightVisionButton();
			Engine.Frame();
		}
	}

	// Hook follows the player, load the cube until r and again after; u drops the rope end, m hides and shows the cable.
	[Fact]
	public void HookAndCable()
	{
		var hook = Make<JS_Hook>();
		var player = T("Player");
		hook.transform.position = P(0, -5);
		var load = Make<Attach>();
		var cube = (load.cube = O("Cube")).transform;
		(cube.position, cube.rotation) = (P(3, 4), Quaternion.Euler(0, 0, 30));
		var rope = Make<CsRopeDetach>();
		var end = O("End").transform;
		end.parent = rope.transform;
		var cable = Add<MeshRenderer>(Make<JS_Cable>());
		Collider rock = Box(O("Rock")), hooked = Box(hook), held = Box(load);
		// Contacts with an untagged rock change nothing: no parenting, and the cable stays
		// visible.
		Hit(hooked, rock);
		Hit(held, rock);
		Engine.Frame();
		Assert.True(hook.transform.parent == null && load.transform.parent == null && cable.enabled);

		Hit(hooked, Box(player));
		Assert.Same(player.transform, hook.transform.parent);
		// Parented to the player, the hook keeps its offset of -5 in y when the player moves to x
		// = 5.
		player.transform.position = P(5, 0);
		Near(hook.transform.position, P(5, -5));
		// `rock` now holds a Hook-tagged box, so the later re-attach reuses the same collider.
		Hit(held, rock = Box(T("Hook")));
		Assert.Same(cube, load.transform.parent);
		// The load keeps its world position but ends with an identity local rotation, so it takes
		// on the cube's 30° turn.
		Near(load.transform.position, P(3, 4));
		Turned(load, Vector3.zero);

		// r, u and m are all held in the same frame: the load detaches, the rope end leaves its
		// parent, and the cable hides.
		foreach (var key in "rum") Engine.SetKey(key + "", true);
		Engine.Frame();
		Assert.Null(load.transform.parent);
		Assert.Null(end.parent);
		Assert.False(cable.enabled);
		// Touching the Hook box again re-attaches the load even though r is still held.
		Hit(held, rock);
		Assert.Same(cube, load.transform.parent);
		Engine.Frame();
		Assert.False(cable.enabled);
		// Holding m keeps the cable hidden. Only a release followed by a new press shows it again.
		Engine.SetKey("m", false);
		Engine.Frame();
		Engine.SetKey("m", true);
		Engine.Frame();
		Assert.True(cable.enabled);
	}

	static RadarArrows Radar()
	{
		// Builds a radar on a camera with two enemies, one straight ahead at z = 10 and one 100
		// units to the side. It runs one frame so both arrows are drawn.
		var radar = Make<RadarArrows>();
		Add<Camera>(radar);
		radar.arrow = new Texture2D(16, 16);
		T("Enemy").transform.position = P(0, 0, 10);
		T("Enemy").transform.position = P(100, 0, 10);
		Engine.Frame();
		return radar;
	}

	// Arrow over the target on screen (if hoverOnScreen), at the edge for one off it; dial needle turns.
	[Fact]
	public void RadarArrowsAndFuelDial()
	{
		var radar = Radar();
		Assert.Equal(2, Engine.Drawn.Count);
		var (hover, edge) = (Engine.Drawn[0], Engine.Drawn[1]);
		// The on-screen enemy gets a 30-wide arrow rotated 90. The off-screen one is drawn with
		// the arrow texture at the right edge, x = 770.
		Near(P(hover.rect.x, hover.rect.y, hover.rect.width), P(385, 203.04f, 30));
		Assert.Equal(90, hover.rotation, 2);
		Assert.Same(radar.arrow, edge.texture);
		Near(P(edge.rect.x, edge.rect.y), P(770, 281.15f));
		Assert.Equal(-0.573, edge.rotation, 2);
		// Turning off hoverOnScreen leaves only the edge arrow.
		radar.hoverOnScreen = false;
		Engine.Frame();
		Assert.Single(Engine.Drawn);

		var gauge = Make<JS_FuelGauge>();
		(gauge.dialTexture, gauge.needleTexture, gauge.dialPos) = (new Texture2D(100, 100), new Texture2D(40, 4), new Vector2(10, 20));
		(gauge.stopAngle, gauge.topAngle) = (20, 160);
		Engine.Drawn.Clear();
		// Each call draws the dial and then the needle, giving four draws in all. With stop 20 and
		// top 160, fuel 50 turns the needle to 20 + 140 × 50/100 = 90. Fuel 150 lies past the
		// range and gives the top angle, 160.
		gauge.UpdateFuelMeter(50);
		gauge.UpdateFuelMeter(150);
		var d = Engine.Drawn;
		Assert.Equal((new Rect(10, 20, 100, 100), gauge.dialTexture), (d[0].rect, d[0].texture));
		Assert.Equal((new Rect(50, 58, 40, 4), gauge.needleTexture), (d[1].rect, d[1].texture));
		foreach (var (i, angle) in new[] { (0, 0), (1, 90), (2, 0), (3, 160) }) Assert.Equal(angle, d[i].rotation, 3);
		// After drawing, GUI.matrix must no longer rotate, or the GUI drawn later would come out
		// turned.
		Near(GUI.matrix.MultiplyVector(Vector3.right), Vector3.right);
	}

	// Angles cover the left half; edge points on each side.
	[Fact]
	public void RadarRules()
	{
		var radar = Radar();
		// The first two arguments are the origin. A point up-left gives 135 and a point down-left
		// gives 225.
		Assert.Equal(135, radar.CalculateAngle(0, 0, -10, 10), 3);
		Assert.Equal(225, radar.CalculateAngle(0, 0, -10, -10), 3);
		// Points outside the screen are pulled in to 15 from the edge they cross, along the left
		// and bottom sides and the far corner shown.
		Near(V(radar.ProjectToEdge(-400, 300)), P(15, 300));
		Near(V(radar.ProjectToEdge(400, -1000)), P(400, 15));
		Near(V(radar.ProjectToEdge(500, 1300)), P(428.5f, 585));
	}
}
