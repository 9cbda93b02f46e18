// The stand-in's host controls, which Unity itself does not have: the example and the tests do
// the engine's part with them (frames, the mouse, level 0, the device language, pause).
using System;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public const float FrameTime = 0.02f;

		/// <summary>
		/// Registers the builder of level 0 and loads it: every object but the DontDestroyOnLoad
		/// ones is destroyed, the builder makes and activates the scene, OnLevelWasLoaded follows.
		/// </summary>
		public static void Start(Action buildLevel0)
		{
			Player.Level0 = buildLevel0;
			Player.LoadLevel0();
		}

		public static void Frame(float deltaTime = FrameTime)
		{
			Player.Frame(deltaTime);
		}

		/// <summary>
		/// Runs frames for the given seconds.
		/// </summary>
		public static void Run(float seconds)
		{
			for (double end = Time.timeAsDouble + seconds - 1e-6; Time.timeAsDouble < end;)
				Frame();
		}

		/// <summary>
		/// The mouse for the next frames: button 0 held or not, and where, in screen pixels.
		/// </summary>
		public static void SetMouse(bool held, Vector3 position)
		{
			Input.held = held;
			Input.position = position;
		}

		public static string DeviceLanguage
		{
			get { return AndroidJavaObject.DeviceLanguage; }
			set { AndroidJavaObject.DeviceLanguage = value; }
		}

		/// <summary>
		/// Sends OnApplicationPause to every behaviour on an active object.
		/// </summary>
		public static void Pause(bool paused)
		{
			Player.SendToAll("OnApplicationPause", paused);
		}
	}
}
