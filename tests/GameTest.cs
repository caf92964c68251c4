// Shared set-up: each test starts from an empty world and its own saved-data file; tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Player.Reset();
		Player.Errors.Clear();
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	// Boots as the phone does (Loading, System, Start), then opens a scene and lets its objects start.
	protected static void Open(string scene)
	{
		Scenes.Boot();
		Application.LoadLevel(scene);
		Player.Run(0.1f);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}
}
