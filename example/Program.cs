using System;
using MadLevelManager;
using UnityEngine;

/// <summary>
/// Plays Unity's part for one rescue: loads the main menu, presses New Game, goes on into the rescue
/// level as the level select would, flies with the joystick and delivers the contacts that Unity's
/// physics would. The game's own classes do the rest.
/// </summary>
public static class Program
{
	const string Level = "Rescue 1", NextLevel = "Rescue 2";

	static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f) Engine.Frame(0.02f);
	}

	static void Fly(float horizontal, float vertical, float seconds)
	{
		Engine.SetAxis("Horizontal", horizontal);
		Engine.SetAxis("Vertical", vertical);
		Frames(seconds);
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 0);
	}

	public static void Main()
	{
		Engine.RegisterScene("MainMenu", Scenes.MainMenu);
		Engine.RegisterScene(Level, Scenes.RescueLevel);
		Engine.RegisterScene(NextLevel, Scenes.RescueLevel);
		MadLevel.levels.Add(new MadLevel.Entry("MainMenu", MadLevel.Type.Other));
		MadLevel.levels.Add(new MadLevel.Entry(Level, MadLevel.Type.Level));
		MadLevel.levels.Add(new MadLevel.Entry(NextLevel, MadLevel.Type.Level));

		MadLevel.LoadLevelByName("MainMenu");
		Engine.Frame();
		Console.WriteLine("Scene loaded: " + Engine.LoadedScene);
		Scenes.mainMenu.NewGame();
		Console.WriteLine("New Game loads the level select: " + Engine.LoadedScene);

		MadLevel.LoadLevelByName(Level);
		Engine.Frame();
		var chopper = Scenes.chopper;
		Console.WriteLine("Scene loaded: " + Engine.LoadedScene + ", a soldier waits at x = 20");

		Fly(1, 0, 1.5f);
		Fly(-1, 0, 0.8f);
		Console.WriteLine($"Flown to x = {chopper.transform.position.x:F1}, fuel {Scenes.fuel.valueCurrent}");
		Engine.Trigger(Scenes.hook, Scenes.soldierBody);
		Engine.Frame();
		Console.WriteLine("Soldier on the hook: " + Scenes.soldier.soldierAttached);
		Engine.Trigger(Scenes.soldierBody, Scenes.playerZone);
		Console.WriteLine("Soldier aboard: " + Scenes.passengers.valueCurrent + " passenger");

		Fly(-1, 0, 2.2f);
		Fly(1, -1, 1.5f);
		Console.WriteLine($"Back over the base at x = {chopper.transform.position.x:F1}, y = {chopper.transform.position.y:F1}");
		Engine.Collide(Scenes.chopperBody, Scenes.baseGround, new Vector3(0, 0.5f, 0));
		Frames(1.5f);
		Console.WriteLine($"Rescued: {Scenes.menu.civilianSaved} of {Scenes.menu.totalCivilian}");
		Console.WriteLine("Win screen shown: " + Scenes.menu.winMenu.activeSelf + ", level completed: " + MadLevelProfile.IsLevelCompleted(Level));
		Console.WriteLine($"Score {Scenes.timer.score}: bronze {MadLevelProfile.GetLevelBoolean(Level, "star_1")}, silver {MadLevelProfile.GetLevelBoolean(Level, "star_2")}, gold {MadLevelProfile.GetLevelBoolean(Level, "star_3")}");
		Console.WriteLine($"Soldiers rescued in all runs: {Scenes.achievement.casualtySaved} (the tenth earns an achievement)");

		// The win holds the time; the in-game menu goes on to the next level.
		Scenes.menu.NextLevel();
		Engine.Frame();
		Console.WriteLine("Next level: " + Engine.LoadedScene);
		var ten = Scenes.achievement.achievementTenRescuedCivilians;
		Console.WriteLine("Achievement " + ten + (PlayerPrefs.GetInt("Achievement " + ten) == 1 ? ": earned" : ": not yet"));
	}
}
