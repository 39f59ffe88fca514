/*
 * Runs the game from the command line without a window. It points the engine host at a data
 * folder, has Scenes build each scene as it loads, then steps frames from scene 0 until Pot is
 * active, making the selection picks whenever Title is active. In Pot it presses the playback
 * button if that canvas is enabled and runs the given seconds. Then it prints the scenes passed,
 * each plant's state, the grass, pot and seeds, the data folder's files and the errors the host
 * collected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as Unity would: loads scene 0 and runs frames at 60 a second, feeding what the
/// player does (the picks of the selection scenes, the playback's play button).
/// Usage: dotnet run --project example -- DATA_FOLDER [SECONDS]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- DATA_FOLDER [SECONDS]");
			return 2;
		}
		string folder = Path.GetFullPath(args[0]);
		// Seconds default to 20. Parsing uses the invariant culture, so "2.5" reads the same on
		// every machine, and a malformed number throws.
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 20f;
		EngineHost.echoLog = false;
		EngineHost.Reset(folder);
		Scenes.Install();
		List<string> passed = new List<string>();
		// Hooked after Scenes.Install and before the first load, so scene 0 is recorded too, after
		// its objects are built.
		SceneManager.sceneLoaded += (scene, mode) => passed.Add(scene.name);
		SceneManager.LoadScene(0);
		// At most 600 frames, ten seconds at 60 a second, to reach Pot.
		for (int i = 0; i < 600 && SceneManager.GetActiveScene().name != "Pot"; i++)
		{
			EngineHost.Frame();
			if (SceneManager.GetActiveScene().name == "Title") Scenes.MakePicks(1, 4, "My succulents");
		}
		EngineHost.Frame();
		DataManager data = UnityEngine.Object.FindObjectOfType<DataManager>();
		// Playback.play sets the time scale back to 1 and catches the plants up on the time away.
		if (data.playbackUI.enabled) data.playbackUI.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
		EngineHost.Run(seconds);
		EngineHost.Focus(false);
		EngineHost.Run(0.1f);

		Console.WriteLine("Scenes: " + string.Join(" -> ", passed));
		foreach (Plant plant in data.plantParent.GetComponentsInChildren<Plant>())
		{
			AnimatorStateInfo state = plant.animator.GetCurrentAnimatorStateInfo(0);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Plant {0} \"{1}\" at {2}: water {3:F2}, {4}, {5} {6:F6}",
				plant.variety, plant.personalName, plant.transform.position, plant.water,
				plant.isDead ? "dead" : plant.isPlanted() ? "planted" : "not planted",
				state.IsName("Grow") ? "Grow" : state.IsName("Die") ? "Die" : "?", state.normalizedTime));
		}
		Console.WriteLine("Grass tufts: " + data.plantParent.GetComponentsInChildren<Grass>().Length);
		Console.WriteLine("Pot type: " + data.potAnimator.potType + ", pot name: \"" + data.potNameTextBox.text + "\"");
		foreach (KeyValuePair<PlantType, int> seeds in SeedPasser.instance.seedCount)
			if (seeds.Value != 0) Console.WriteLine("Seeds: " + seeds.Key + " x" + seeds.Value);
		foreach (string file in Directory.GetFiles(folder)) Console.WriteLine("File: " + Path.GetFileName(file));
		foreach (Exception e in EngineHost.errors) Console.WriteLine("Error: " + e.Message);
		return 0;
	}
}
