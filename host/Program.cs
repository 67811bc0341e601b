// The start: does Unity's part and no more. It sets the save folder, registers the scenes that the build
// settings hold, loads scene 0, and runs frames in simulated time, printing the game's log.
// Usage: Host [save folder] [seconds of game time]
using System;
using System.Globalization;
using System.IO;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public const float FrameTime = 1f / 30f;

	// Build index 0 the Loading scene, 1 the restaurant (its cities load into it too).
	public static void RegisterScenes()
	{
		SceneManager.RegisterScene(0, "Loading", () => new GameObject("LoadingController").AddComponent<LoadingController>());
		SceneManager.RegisterScene(1, "EduScene", () =>
		{
			GameObject go = new GameObject("EducationController");
			go.AddComponent<PretreatEducationController>(); // first: its OnDestroy takes the restaurant down while the UI stands
			go.AddComponent<UIPanel>();
			go.AddComponent<EducationController>();
		});
	}

	// The game as Unity starts it: the save folder set, the local game server up, scene 0 loaded.
	public static void Start(string saveFolder)
	{
		Application.persistentDataPath = saveFolder;
		GameServer.Start();
		RegisterScenes();
		SceneManager.LoadScene(0);
	}

	public static int Main(string[] args)
	{
		string saveFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "save");
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 60f;
		Start(saveFolder);
		Engine.Run(seconds, FrameTime);
		Application.Quit();
		return 0;
	}
}
