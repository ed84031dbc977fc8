using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine with its own PlayerPrefs file.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	protected EngineTest()
	{
		Engine.Reset();
		PlayerPrefs.path = prefs;
	}

	public void Dispose()
	{
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error: Exception"));
		File.Delete(prefs);
	}

	protected Player Load() { return new Player(prefs); }

	/// <summary>Loads the scene, starts a game, skips the tutorial and readies the play.</summary>
	protected Player Gameplay()
	{
		Player p = Load();
		p.Do("press startButton");
		p.Do("click");
		p.Do("wait 0.1");
		p.Do("touch 360 640");
		return p;
	}

	protected static T Make<T>(string name = "Object") where T : Component { return new GameObject(name).AddComponent<T>(); }

	protected static void Frames(int count, float step = 1f / 30)
	{
		for (int i = 0; i < count; i++) Engine.Step(step);
	}

	protected static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }

	protected static string State(Player p) { return p.stateMachine.CurrentState.name; }
}
