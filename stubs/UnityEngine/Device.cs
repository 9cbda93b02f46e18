// Stand-in for Unity's Time, Debug, Application and the device parts (Handheld movies,
// Animation, the Java locale on Android, Texture): not Unity's code. Movies and animations are
// only logged; the device language comes from LANG or from the host.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static double timeAsDouble { get; internal set; }

		public static float time
		{
			get { return (float)timeAsDouble; }
		}

		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message, Object context = null)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Italian,
		Portuguese,
		Russian,
		Spanish
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		/// <summary>
		/// The level loads at the start of the next frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Player.LoadPending = true;
		}
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum FullScreenMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("[movie] " + path);
			return true;
		}
	}

	public class Animation : Behaviour
	{
		public bool Play(string animation)
		{
			Debug.Log("[animation] " + animation);
			return true;
		}
	}

	public class Texture : Object
	{
	}

	public class AndroidJavaObject
	{
		/// <summary>
		/// Two letters, such as "de": from LANG (English for C or POSIX), or set by the host.
		/// </summary>
		internal static string DeviceLanguage = LanguageOf(Environment.GetEnvironmentVariable("LANG") ?? "");

		static string LanguageOf(string lang)
		{
			string language = lang.Split('_', '.')[0].ToLowerInvariant();
			return language.Length == 2 ? language : "en";
		}

		protected readonly string _className;

		public AndroidJavaObject(string className)
		{
			_className = className;
		}

		/// <summary>
		/// Only java.util.Locale's getLanguage is answered.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			if (_className == "java.util.Locale" && methodName == "getLanguage")
				return (T)(object)DeviceLanguage;
			throw new NotSupportedException(_className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		/// <summary>
		/// Only java/util/Locale's getDefault is answered.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (_className == "java/util/Locale" && methodName == "getDefault")
				return (T)(object)new AndroidJavaObject("java.util.Locale");
			throw new NotSupportedException(_className + "." + methodName);
		}
	}
}
