/*
 * Drives the main menu, settings, in-game menu, ad, cut-scene, loading-screen and tutorial scripts
 * through their button methods, and checks scene loads, Time.timeScale and saved PlayerPrefs.
 * Scene builders are registered with the engine by name, and MadLevel's level list decides what
 * "next" means. The Level helper must register every level and extension before anything is
 * loaded. Scene objects are reached through the statically imported Scenes members, which point at
 * the newest build after each load, so tests compare old and new references to prove a reload
 * happened.
 */
using System;
using System.IO;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using Xunit;
using static Scenes;

public class MenuTests : World
{
	// Levels in order, each built as the rescue level; the first is loaded and started.
	static CsInGameMenu Level(params MadLevel.Entry[] order)
	{
		foreach (var l in order)
		{
			MadLevel.levels.Add(l);
			RegisterAll(l.name, l.extensions);
		}
		MadLevel.LoadLevelByName(order[0].name);
		Engine.Frame();
		return menu;
	}

	static void RegisterAll(string name, string[] more)
	{
		Engine.RegisterScene(name, RescueLevel);
		foreach (var e in more) Engine.RegisterScene(e, RescueLevel);
	}

	static MadLevel.Entry L(string name, params string[] ext) => new MadLevel.Entry(name, MadLevel.Type.Level, ext);

	/// <summary>
	/// Captures console output while `a` runs. The finally block restores the old writer even if
	/// `a` throws.
	/// </summary>
	static string Out(Action a)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	static int Saved(string key)
	{
		// Reassigns the prefs file to its own value before reading. The tests use this helper
		// wherever they check a value that a button saved.
		Engine.PlayerPrefsFile = Engine.PlayerPrefsFile;
		return PlayerPrefs.GetInt(key);
	}

	[Fact]
	public void MainMenuRunsCreditsAchievementsAndLoads()
	{
		MainMenu();
		Engine.Frame();
		var m = mainMenu;
		m.ActivateCanvas();
		Assert.True(m.credits.activeSelf && !m.canvas.activeSelf);
		m.ActivateCanvasCreditSecond();
		Assert.True(m.creditsContinued.activeSelf && !m.credits.activeSelf);
		m.ActivateCanvasCreditThird();
		Assert.True(m.creditsLastPart.activeSelf && !m.creditsContinued.activeSelf);
		m.CreditExit();
		Assert.True(m.canvas.activeSelf && !m.creditsLastPart.activeSelf);
		m.AchivementMenu();
		Assert.True(achievements.achievementMenu.activeSelf);
		// Registered only here, so the earlier credit and achievement steps run without a MainMenu
		// scene. The reload must then produce a new mainMenu instance.
		Engine.RegisterScene("MainMenu", MainMenu);
		m.MainMenu();
		Assert.Equal("MainMenu", Engine.LoadedScene);
		Assert.NotSame(m, mainMenu);
		// NewGame loads whatever MadLevel reports as the current level, not the main menu.
		mainMenu.NewGame();
		Assert.NotEqual("MainMenu", Engine.LoadedScene);
		Assert.Equal(Engine.LoadedScene, MadLevel.currentLevelName);
		MadLevel.LoadLevelByName("MainMenu");
		mainMenu.Credits();
		Assert.Equal("Credits", Engine.LoadedScene);
	}

	[Fact]
	public void SettingsOpenCloseSaveAndRestoreChoices()
	{
		PlayerPrefs.SetInt("joystick", 1);
		PlayerPrefs.SetInt("difficulty", 1);
		MainMenu();
		Engine.Frame();
		var s = settings;
		// Saved joystick 1 shows tilt as the chosen control, and difficulty 1 shows hard.
		Assert.True(s.tiltActive.activeSelf && !s.joystickActive.activeSelf);
		Assert.True(s.difficultyHardActive.activeSelf && !s.difficultyNormalActive.activeSelf);
		s.SettingsMenu();
		Assert.True(s.settingMenu.activeSelf);
		s.JoystickControl();
		s.NormalDifficulty();
		Assert.True(s.joystickActive.activeSelf && !s.tiltActive.activeSelf && s.difficultyNormalActive.activeSelf);
		// The joystick and normal buttons both save 0, so a sum of 0 covers both. The realistic
		// button on the main menu saves 1.
		Assert.Equal(0, Saved("joystick") + Saved("difficulty"));
		mainMenu.RealisticDifficulty();
		Assert.Equal(1, Saved("difficulty"));
		s.closeSettingMenu();
		Assert.False(s.settingMenu.activeSelf);
	}

	[Fact]
	public void SettingsStartDefaultsToJoystickNormalAndIgnoresUnknownValues()
	{
		MainMenu();
		// Both markers are forced on and an unknown difficulty of 2 is stored before the first
		// frame. Start shows joystick and hides tilt, but leaves both difficulty markers on and
		// does not overwrite the 2.
		settings.tiltActive.SetActive(true);
		settings.difficultyHardActive.SetActive(true);
		PlayerPrefs.SetInt("difficulty", 2);
		Engine.Frame();
		Assert.True(settings.joystickActive.activeSelf && !settings.tiltActive.activeSelf);
		Assert.True(settings.difficultyHardActive.activeSelf && settings.difficultyNormalActive.activeSelf);
		Assert.Equal(2, Saved("difficulty"));
	}

	[Fact]
	public void MenuMusicSurvivesLoadsUntilAStopperLoads()
	{
		MainMenu();
		Engine.Frame();
		// Credits has no stopper, so the music object survives it. The "Level" scene builds a
		// CsMenuMusicStop, which removes the music.
		Engine.RegisterScene("Level", () => Obj("Stopper").AddComponent<CsMenuMusicStop>());
		Engine.LoadScene("Credits");
		Engine.Frame();
		Assert.NotNull(GameObject.Find("MenuMusic"));
		Engine.LoadScene("Level");
		Engine.Frame();
		Assert.Null(GameObject.Find("MenuMusic"));
	}

	[Fact]
	public void WebLinksOpenTheirAddresses()
	{
		var w = Make<CsWebLink>();
		var urls = new System.Collections.Generic.List<string>();
		// Every public method declared on CsWebLink counts as one button. Adding another public
		// method changes the expected count of two.
		foreach (var button in typeof(CsWebLink).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			button.Invoke(w, null);
			urls.Add(Engine.OpenedUrl);
		}
		Assert.Equal(2, urls.Count);
		// One address goes to the social site and the other to a different www host.
		Assert.Single(urls, u => u.StartsWith("http://www.facebook.com/"));
		Assert.Single(urls, u => u.StartsWith("http://www.") && !u.Contains("facebook"));
	}

	[Fact]
	public void InGameMenuPausesContinuesReplaysAndLeaves()
	{
		var m = Level(L("L1"));
		m.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(m.pauseMenu.activeSelf && !m.gameActive);
		m.ControllerMenu();
		Assert.True(m.controlChoice.activeSelf);
		// Continue restores time to 1 and hides both the pause panel and the control choice.
		m.Continue();
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.pauseMenu.activeSelf || m.controlChoice.activeSelf || !m.gameActive);
		m.Pause();
		// Replay and leaving for the main menu both reset timeScale to 1 even when called while
		// paused.
		m.ReplayLevel();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("L1", Engine.LoadedScene);
		Assert.NotSame(m, menu);
		Engine.Frame();
		menu.Pause();
		menu.MainMenu();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MainMenu", Engine.LoadedScene);
	}

	[Fact]
	public void NextLevelPlaysExtensionsThenTheNextLevelThenStays()
	{
		var m = Level(L("L1", "L1b"), L("L2"));
		m.Pause();
		// L1's extension L1b plays before L2. On the last level NextLevel does nothing: the same
		// menu stays and no scene loads.
		m.NextLevel();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("L1b", Engine.LoadedScene);
		Engine.Frame();
		menu.NextLevel();
		Assert.Equal("L2", Engine.LoadedScene);
		Engine.Frame();
		var last = menu;
		last.NextLevel();
		Assert.Same(last, menu);
		Assert.Equal("L2", Engine.LoadedScene);
	}

	[Fact]
	public void SavedControlsAndDifficultyApplyAtStartAndSwitchesSave()
	{
		PlayerPrefs.SetInt("joystick", 1);
		PlayerPrefs.SetInt("difficulty", 1);
		var m = Level(L("L1"));
		// With tilt saved, start leaves the joystick, the controller and the casualty radar off,
		// and sets turn speed 13 and down -5000.
		Assert.False(chopper.ActivateJoystick || m.controller.activeSelf || m.radarCasualty.activeSelf);
		Assert.Equal((13f, -5000f), (chopper.turnAroundSpeed, chopper.down));
		Assert.True(m.knobTiltGreen.activeSelf && !m.knobTiltRed.activeSelf);
		// Down is zeroed first to show that ActivateTilt does not set it again. ActivateJoystick
		// then sets 10 and -7000 and saves 0; tilt saves 1.
		chopper.down = 0;
		m.ActivateTilt();
		Assert.Equal(0, chopper.down);
		m.ActivateJoystick();
		Assert.True(chopper.ActivateJoystick && m.controller.activeSelf && m.knobJoystickGreen.activeSelf);
		Assert.Equal((10f, -7000f), (chopper.turnAroundSpeed, chopper.down));
		Assert.Equal(0, Saved("joystick"));
		m.ActivateTilt();
		Assert.Equal(1, Saved("joystick"));
		// With difficulty 0 saved, the reloaded level's start turns the casualty radar back on
		// even after it was hidden by hand.
		PlayerPrefs.SetInt("difficulty", 0);
		m.ReplayLevel();
		menu.radarCasualty.SetActive(false);
		Engine.Frame();
		Assert.True(menu.radarCasualty.activeSelf);
	}

	[Fact]
	public void WinAndLoseFreezeTimeShowPanelsAndPlayMusic()
	{
		var m = Level(L("L1"));
		// The star earned before Win is stored in the profile together with the level's
		// completion.
		m.EarnStar("star_2");
		m.Win();
		Assert.Equal("winMusic", audioManager.audio.clip.name);
		Assert.Equal(0, Time.timeScale);
		Assert.True(m.winMenu.activeSelf && m.missionCompleted && !m.controller.activeSelf);
		Assert.True(MadLevelProfile.IsLevelCompleted("L1") && MadLevelProfile.GetLevelBoolean("L1", "star_2"));
		m.ReplayLevel();
		Engine.Frame();
		menu.Lose();
		Assert.Equal("loseMusic", audioManager.audio.clip.name);
		Assert.Equal(0, Time.timeScale);
		Assert.True(menu.loseMenu.activeSelf && !menu.missionCompleted && !menu.controller.activeSelf && !menu.winMenu.activeSelf);
	}

	[Fact]
	public void InGameAdsShowThenRestoreTimeAndLoadTheNextLevel()
	{
		var m = Level(L("L1"), L("L2"));
		// The reward ad writes its zone name to the console.
		Assert.Contains("rewardedVideoZone shown", Out(() => m.ShowRewardAd()));
		m.Win();
		var o = Out(() => m.ShowAd());
		Assert.Contains("Ad", o);
		Assert.Contains("shown", o);
		// ShowAd freezes time. On the next frame time is back to 1 and the next level, L2, has
		// loaded.
		Assert.Equal(0, Time.timeScale);
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("L2", Engine.LoadedScene);
	}

	[Fact]
	public void AdManagerRestoresTimeAndAdShowerShowsOnceReady()
	{
		var ad = Make<CsAdManager>();
		Engine.Frame();
		Time.timeScale = 0.7f;
		Assert.Contains("shown", Out(ad.ShowAd));
		// The manager freezes time while showing and then restores the earlier 0.7, not 1.
		Assert.Equal(0, Time.timeScale);
		Engine.Frame();
		Assert.Equal(0.7f, Time.timeScale);
		Engine.Reset();
		Make<CsAdShower>();
		// CsAdShower shows its ad only once across five frames.
		var o = Out(() => Frames(5));
		Assert.Single(o.Split('\n'), l => l.Contains("Ad") && l.Contains("shown"));
	}

	[Fact]
	public void CutSceneGoesOnOrToLevelSelectAndTheEndRollsCredits()
	{
		Level(L("L1"), L("L2"));
		// From L1 the button moves on to L2. From the last level it goes to level select instead.
		Make<CsCutScene>().button();
		Assert.Equal("L2", Engine.LoadedScene);
		Make<CsCutScene>().button();
		Assert.Equal("Level Select", Engine.LoadedScene);
		Make<CsGameFinished>().GameWon();
		Assert.Equal("Credits", Engine.LoadedScene);
	}

	[Fact]
	public void LoadingScreenShowsProgressThenLoads()
	{
		Engine.RegisterScene("Next", () => Obj("Built"));
		var s = Make<JS_LoadingScreen>();
		s.levelToLoad = "Next";
		s.background = Obj("Background");
		s.text = Obj("Label");
		var label = s.text.AddComponent<GUIText>();
		s.progressBar = Obj("Bar");
		Engine.Frame();
		Assert.False(s.background.activeSelf || s.text.activeSelf || s.progressBar.activeSelf);
		Engine.SetKey("space", true);
		// Space starts loading. After two frames the label and the bar's x scale read 25%, one
		// frame later 50%, and two frames after that the scene is loaded and built.
		Frames(2);
		Assert.True(s.background.activeSelf && s.progressBar.activeSelf);
		Assert.Equal(("Loading 25%", 0.25f), (label.text, s.progressBar.transform.localScale.x));
		Engine.Frame();
		Assert.Equal(("Loading 50%", 0.5f), (label.text, s.progressBar.transform.localScale.x));
		Frames(2);
		Assert.Equal("Next", Engine.LoadedScene);
		Assert.NotNull(GameObject.Find("Built"));
	}

	[Fact]
	public void TutorialShowsScreensInTurnPausedUntilContinue()
	{
		var t = Make<CsTutorial>();
		t.tutorialScreen = Obj("T1", active: false);
		t.tutorialScreenSecond = Obj("T2", active: false);
		t.tutorialScreenThird = Obj("T3", active: false);
		t.tutorialDialogue = Obj("Dialogue");
		Engine.Frame();
		// The first screen waits for the dialogue object to be destroyed.
		Assert.False(t.tutorialScreen.activeSelf);
		UnityEngine.Object.Destroy(t.tutorialDialogue);
		Frames(2);
		Assert.True(t.tutorialScreen.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// Time keeps running while the first screen is shown, and has stopped by 110 frames later.
		Frames(110);
		Assert.Equal(0, Time.timeScale);
		t.NextTutorial();
		Engine.Frame();
		Assert.True(t.tutorialScreenSecond.activeSelf && !t.tutorialScreen.activeSelf);
		t.ThirdTutorial();
		Assert.True(t.tutorialScreenThird.activeSelf && !t.tutorialScreenSecond.activeSelf);
		Assert.Equal(0, Time.timeScale);
		t.ContinueGame();
		Assert.Equal(1, Time.timeScale);
		Frames(150);
		// Compares with null through Unity's overload, so a destroyed tutorial counts as null.
		// Time is left at 1.
		Assert.True(t == null);
		Assert.Equal(1, Time.timeScale);
	}
}
