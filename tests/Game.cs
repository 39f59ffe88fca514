using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the example's scene builders and the stand-in's frame loop, each test in
/// its own persistent data folder.
/// </summary>
public abstract class Game : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "succulents-" + Guid.NewGuid().ToString("N"));

	protected Game()
	{
		EngineHost.echoLog = false;
		Restart();
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	/// <summary>A new run of the game on the same data folder.</summary>
	protected void Restart()
	{
		EngineHost.Reset(folder);
		Scenes.Install();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static string Scene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	/// <summary>Presses a button of the Pot menu.</summary>
	protected static void Click(DataManager d, string name)
	{
		d.menu.transform.Find(name).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame();
	}

	/// <summary>Loads the Boot scene and runs until it has moved on (or the game quit).</summary>
	protected static void Boot()
	{
		SceneManager.LoadScene(0);
		for (int i = 0; i < 10 && (Scene == "" || Scene == "Boot") && !EngineHost.quitRequested; i++) EngineHost.Frame();
	}

	/// <summary>Boot, then the picks on Title; returns the new pot's DataManager once its Start has run.</summary>
	protected static DataManager NewPot(int pot = 1, int plant = 4, string name = "My pot")
	{
		Boot();
		Assert.Equal("Title", Scene);
		Scenes.MakePicks(pot, plant, name);
		Frames(5);
		return Find<DataManager>();
	}

	/// <summary>A new run that resumes the saved pot: Boot goes to Pot.</summary>
	protected DataManager Resume()
	{
		Restart();
		Boot();
		Frames(1);
		return Find<DataManager>();
	}

	/// <summary>Presses the playback canvas's play button and runs until the playback is over.</summary>
	protected static void Play(DataManager data)
	{
		data.playbackUI.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
		Frames(200);
	}
}
