// Shared by every test: the engine and the saves are global, so tests run one at a time, and each one starts
// from a clean engine, an empty data folder, a fixed random seed and a fresh log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestSetup
{
	static readonly string buildResources = Resources.root;
	static string dir;

	/// <summary>Debug output since the last Fresh().</summary>
	public static readonly List<string> Log = new List<string>();

	public static void Fresh()
	{
		Engine.Reset();
		if (dir != null && Directory.Exists(dir)) Directory.Delete(dir, true);
		dir = Path.Combine(Path.GetTempPath(), "tap-tests", Guid.NewGuid().ToString("N"));
		PlayerPrefs.folder = Path.Combine(dir, "data");
		Resources.root = buildResources;
		Resources.prefabs.Clear();
		Log.Clear();
		Engine.output = Log.Add;
		UnityEngine.Random.source = new System.Random(1);
		DialogManager.ResetForTest();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Config keeps the settings it has read in a static cache.
		((IDictionary)typeof(Config).GetField("configValueCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	/// <summary>Writes a master file of the test's own and loads masters from there from now on.</summary>
	public static void Master(string name, params string[] lines)
	{
		Resources.root = Path.Combine(dir, "Resources");
		Directory.CreateDirectory(Path.Combine(Resources.root, "Master"));
		File.WriteAllText(Path.Combine(Resources.root, "Master", name + ".csv"), string.Join("\n", lines));
	}

	/// <summary>Loads a scene built by the test: Awake runs once every object is wired, in creation order.</summary>
	public static void Scene(Action build)
	{
		Engine.RegisterScene("test", build);
		Engine.LoadLevelNow("test");
	}

	/// <summary>Starts the game as the player does (scene start), on saves given as "key=value".</summary>
	public static void Play(params string[] saves)
	{
		foreach (var s in saves) PlayerPrefs.SetString(s.Split('=')[0], s.Substring(s.IndexOf('=') + 1));
		PlayerPrefs.Save();
		Player.Host.Start(PlayerPrefs.folder, null);
	}

	/// <summary>Runs frames of the fixed step, without sleeping, until the condition holds (false if it never did).</summary>
	public static bool RunUntil(Func<bool> done, float maxSeconds = 30)
	{
		for (float t = 0; t < maxSeconds; t += Player.Host.FrameTime)
		{
			if (done()) return true;
			Player.Host.Frame();
		}
		return done();
	}

	public static void Run(float seconds) => RunUntil(() => false, seconds);

	public static T Add<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();
}

/// <summary>Base of the test classes: xunit makes one instance per test, so each test starts fresh, and a script that
/// threw (the engine logs it and carries on, as Unity does) fails the test.</summary>
public abstract class FreshTest : IDisposable
{
	protected FreshTest() => TestSetup.Fresh();
	public void Dispose() => Xunit.Assert.Empty(Engine.exceptions);
}
