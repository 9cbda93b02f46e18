using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app as the example does, in English, and lets the start screen come up.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter Log = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(Log);
		Host.DeviceLanguage = "en";
		AudioSystem.OnRestart();
		Host.Start(Scene.Build);
		Host.Pause(false);
		Host.Run(1f);
	}

	protected static void Tap(params string[] names)
	{
		foreach (string name in names)
		{
			Assert.True(Scene.Tap(name), "nothing to tap: " + name);
			Host.Run(0.5f);
		}
	}

	protected static string Screen
	{
		get { return Scene.Describe(); }
	}

	protected static T Find<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First(c => c.name == name);
	}

	/// <summary>
	/// The screen point 100 pixels from the centre toward the hour, a little past it clockwise.
	/// </summary>
	protected static Vector3 TowardHour(float hour)
	{
		double radians = (hour * 30 + 5) * Math.PI / 180;
		return new Vector3(512 + 100 * (float)Math.Sin(radians), 384 + 100 * (float)Math.Cos(radians));
	}

	/// <summary>
	/// Grabs the hour hand near the centre and drops it at the hour.
	/// </summary>
	protected static void DragHourHand(int hour)
	{
		Vector3 to = TowardHour(hour);
		Scene.Drag(530, 384, to.x, to.y);
	}

	protected static void AssertShowsNow(string time)
	{
		Assert.Contains(time, new[] { DateTime.Now, DateTime.Now.AddMinutes(-1) }.Select(t => t.ToString("h:mm")));
	}

	protected static string ClockLine(string name)
	{
		return Screen.Split('\n').Single(l => l.StartsWith("clock " + name + ":")).Substring(name.Length + 8);
	}
}
