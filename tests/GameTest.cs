using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens a scene with the example's own host and drives it with the example's commands.</summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();
	protected readonly Host host;

	protected GameTest(string scene)
	{
		host = new Host(log);
		host.Open(scene);
	}

	/// <summary>Runs the commands, one a line; no script may throw and no command may fail.</summary>
	protected void Run(string commands)
	{
		host.RunAll(new StringReader(commands));
		Assert.True(Engine.ExceptionCount == 0 && !log.ToString().Contains("error"), log.ToString());
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static TimeMasterKeyboard Keyboard => Find("Player").GetComponent<TimeMasterKeyboard>();
	protected static string Texture(string name) => Find(name).renderer.material.mainTexture?.name;
	protected static AnimationState Clip(string name, string clip) => Find(name).animation[clip];

	protected static void Near(float expected, float actual, float tolerance = 0.01f) =>
		Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");

	protected static void At(string name, float x, float y, float z)
	{
		var p = Find(name).transform.position;
		Assert.True(Math.Abs(p.x - x) < 0.01f && Math.Abs(p.y - y) < 0.01f && Math.Abs(p.z - z) < 0.01f, $"{name} is at {p}, not ({x}, {y}, {z})");
	}
}
