// The start: does the engine's part. Builds the scene as level 0, runs frames of 0.02 s and reads
// one command a line, printing the screen after each.
using System;
using System.Globalization;
using System.Linq;
using StandIn;

public static class Program
{
	const string Usage = "commands: tap NAME | drag X Y X2 Y2 | wait SECONDS | pause | resume | language XX";

	public static void Main()
	{
		Host.Start(Scene.Build);
		// On Android the app's start comes to the scripts as a resume.
		Host.Pause(false);
		Host.Frame();
		Console.Write(Scene.Describe());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;

			Console.WriteLine("> " + line.Trim());
			try
			{
				float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
				switch (words[0])
				{
					case "tap":
						if (!Scene.Tap(words[1]))
							Console.WriteLine("nothing to tap: " + words[1]);
						Host.Run(0.5f);
						break;
					case "drag":
						Scene.Drag(numbers[0], numbers[1], numbers[2], numbers[3]);
						Host.Run(0.5f);
						break;
					case "wait":
						Host.Run(numbers[0]);
						break;
					case "pause":
						Host.Pause(true);
						break;
					case "resume":
						Host.Pause(false);
						Host.Run(0.5f);
						break;
					case "language":
						Host.DeviceLanguage = words[1];
						break;
					default:
						Console.WriteLine(Usage);
						continue;
				}
			}
			catch (Exception exception) when (exception is IndexOutOfRangeException)
			{
				Console.WriteLine(Usage);
				continue;
			}
			Console.Write(Scene.Describe());
		}
	}
}
