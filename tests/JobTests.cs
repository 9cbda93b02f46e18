using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, driven as the example drives the app.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void StartScreenPlaysTheIntroShowsTheTimeAndFadesTheCover()
	{
		Assert.Contains("[movie] PeltaLio_Learn_480.mp4", Log.ToString());
		Assert.StartsWith("pages: page_StartScreen\n", Screen);
		AssertShowsNow(ClockLine("Clock"));
		Assert.Contains("sounds: theme\n", Screen);
		Assert.DoesNotContain("white cover", Screen);
	}

	[Fact]
	public void LabelsFollowTheDeviceLanguageAndAResumeInAnotherReloadsTheScene()
	{
		Assert.Contains("labels: Learn the clock | More apps in the store\n", Screen);

		Host.Pause(true);
		Host.DeviceLanguage = "de";
		Host.Pause(false);
		Host.Run(1f);

		Assert.Contains("labels: Die Uhr lernen | Mehr Apps im Store\n", Screen);
		Assert.Equal(2f, AudioSystem.PlaySound("Info2"), 3);

		Host.Pause(true);
		Host.DeviceLanguage = "en";
		Host.Pause(false);
		Host.Frame();
		Assert.Equal(2f, AudioSystem.PlaySound("Info2"), 3);

		// A file saved with a line break after its last row reads the same.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "localization.txt");
		byte[] saved = File.ReadAllBytes(file);
		File.AppendAllText(file, "\n");
		try
		{
			Host.Start(Scene.Build);
			Host.Frame();
		}
		finally
		{
			File.WriteAllBytes(file, saved);
		}
		Assert.Contains("labels: Learn the clock | More apps in the store\n", Screen);
	}

	[Fact]
	public void ModeButtonOpensItsPageWithNameColourAndTheBigClock()
	{
		Tap("hoursandminutes");

		Assert.StartsWith("pages: page_HoursAndMinutes\nlabels: Hours and minutes\n", Screen);
		Assert.Equal(new Color(0.9f, 0.3f, 0.3f), Find<UITexture>("Header").color);
		AssertShowsNow(ClockLine("Clock"));
		ClockHand hourHand = Find<ClockHand>("HourHand");
		Assert.True(hourHand.SnapWhileDragging);
		Assert.True(hourHand.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void DraggingTheHandsSetsTheBigClock()
	{
		Tap("home");

		Scene.Drag(592, 384, 612, 384);
		DragHourHand(7);

		Assert.Equal("7:15", ClockLine("Clock"));
	}

	[Fact]
	public void InfoPagePlaysTheNarrationThenTheMovieAndBackReturns()
	{
		Tap("quarter", "info");
		Assert.StartsWith("pages: page_Quarter_Info\n", Screen);
		Assert.Contains("Info4", Screen);
		Assert.DoesNotContain("movie_Quarter", Log.ToString());

		Host.Run(0.6f);
		Assert.Contains("[animation] movie_Quarter", Log.ToString());

		Tap("back");
		Assert.StartsWith("pages: page_Quarter\n", Screen);
	}

	[Fact]
	public void HelpFadesInWithTheModeTextOverThePageAndCloseGoesBack()
	{
		Tap("home", "help");

		Assert.StartsWith("pages: page_Help, page_Home\n", Screen);
		Assert.Contains("| How the clock works | Drag the hands. The \"small\" hand shows the hours, the big one the minutes.\n", Screen);
		Assert.False(Find<ClockHand>("MinuteHand").GetComponent<BoxCollider>().enabled);

		Tap("close");
		Assert.StartsWith("pages: page_Home\n", Screen);
		Assert.True(Find<ClockHand>("MinuteHand").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ImprintShowsTheVersionAndClosesAgain()
	{
		// The header's start button leads back from a mode; the big clock is hidden again.
		Tap("home", "start");
		Assert.StartsWith("pages: page_StartScreen\n", Screen);
		AssertShowsNow(ClockLine("Clock"));

		Tap("imprint");
		Assert.StartsWith("pages: page_StartScreen, page_Imprint\n", Screen);
		Assert.Contains("Version 1.1. With this app children learn to read the clock.", Screen);

		Tap("close");
		Assert.StartsWith("pages: page_StartScreen\n", Screen);
	}

	[Fact]
	public void ClockPartsGameEndsInCongratsOnceEveryPartIsInPlace()
	{
		Tap("clockparts", "game");
		Host.Run(5f);
		Transform clock = Find<Game_ClockParts>("page_ClockParts_Game").transform.Find("Clock");

		PlaceClockPart(clock.Find("HourHand"), new Vector2(0, 0));
		PlaceClockPart(clock.Find("MinuteHand"), new Vector2(0, 0));
		for (int digit = 1; digit <= 12; digit++)
			PlaceClockPart(clock.Find("Digits").Find(digit.ToString()), DigitPosition.DigitLocalPositions[digit - 1]);
		Host.Run(2f);

		Assert.Contains("popup: Congrats\n", Screen);
		Host.Run(2f);
		Assert.StartsWith("pages: page_ClockParts\n", Screen);
	}

	/// <summary>
	/// Drops the part 5 pixels off its place, as a finger would, so that it slides in.
	/// </summary>
	internal static void PlaceClockPart(Transform part, Vector2 place)
	{
		Vector3 grab = part.GetComponent<BoxCollider>().bounds.center;
		Vector3 drop = grab + (Vector3)(place - (Vector2)part.localPosition) + new Vector3(5, 5);
		Scene.Drag(grab.x + 512, grab.y + 384, drop.x + 512, drop.y + 384);
	}

	[Fact]
	public void HoursAndMinutesGameTakesFiveRightHours()
	{
		Tap("hoursandminutes", "game");
		Tap("task");
		Assert.Contains("sounds: Time" + AskedHour() + "\n", Screen);

		for (int round = 0; round < 5; round++)
		{
			DragHourHand(AskedHour());
			Tap("ok");
			Assert.Contains("popup: Correct\n", Screen);
			Host.Run(1.2f);
		}

		Assert.Contains("popup: Congrats\n", Screen);
		Host.Run(4f);
		Assert.StartsWith("pages: page_HoursAndMinutes\n", Screen);
	}

	internal static int AskedHour()
	{
		return int.Parse(Regex.Match(Find<UILabel>("TaskLabel").text, @"\d+").Value);
	}

	[Fact]
	public void ToAndPastGameAsksEachTaskOnFourClocks()
	{
		Tap("toandpast", "game");
		Host.Run(3.1f);
		UITexture speaker = Find<UITexture>("speaker");
		Assert.NotNull(speaker.GetComponent<TextureFlash>());
		Host.Run(4f);
		Assert.Null(speaker.GetComponent<TextureFlash>());
		Assert.Contains("sounds: QuarterPast3\n", Screen);

		Game_ToAndPast game = Find<Game_ToAndPast>("page_ToAndPast_Game");
		foreach (Vector2 task in game.TimeTasks)
		{
			Assert.Equal(new float[] { 0, 15, 30, 45 }, game.Clocks.Select(c => c.MinuteHand.CurrentTime).OrderBy(m => m));
			Assert.Equal((int)task.y / 15, UnityEngine.Object.FindObjectsOfType(typeof(UITexture)).Count(t => t.name.StartsWith("Cake")));
			Clock wanted = game.Clocks.Single(c => c.HourHand.CurrentTime == task.x && c.MinuteHand.CurrentTime == task.y);
			Tap("clock" + (Array.IndexOf(game.Clocks, wanted) + 1));
			Assert.Contains("popup: Correct\n", Screen);
			Host.Run(1.2f);
		}

		Assert.Contains("popup: Congrats\n", Screen);
		Host.Run(5f);
		Assert.StartsWith("pages: page_ToAndPast\n", Screen);
	}

	[Fact]
	public void MutePlaysTheBongThenMutesAndTappingAgainUnmutes()
	{
		// The narration stops the theme, whose source, left looping, is free for the bong.
		Tap("clockparts", "info");
		Scene.Tap("mute");
		Host.Frame();
		Assert.Contains("sounds: Button-Bong, Info2 (muted)\n", Screen);
		Host.Run(0.6f);
		Assert.Contains("sounds: Info2 (muted)\n", Screen);

		Tap("mute");
		Assert.Contains("sounds: Info2\n", Screen);
	}

	[Fact]
	public void ViewportFollowsItsAnchors()
	{
		GameObject.Find("ViewportBottomRight").transform.localPosition = new Vector3(312, -384);
		Host.Frame();

		Camera camera = Find<UIViewport>("Viewport Camera").GetComponent<Camera>();
		Assert.Equal(new Rect(312 / 1024f, 0, 0.5f, 534 / 768f), camera.rect);
		Assert.Equal(534 / 768f, camera.orthographicSize, 4);
	}

	[Fact]
	public void CrossPromoReportsStartAndPauseAndStaysOneAcrossScenes()
	{
		Assert.Contains("app YOUR_APP_ID reported, pause: False", Log.ToString());
		Host.Pause(true);
		Assert.Contains("app YOUR_APP_ID reported, pause: True", Log.ToString());

		CrossPromo crossPromo = Find<CrossPromo>("CrossPromo");
		Application.LoadLevel(0);
		Host.Run(0.1f);

		Assert.Same(crossPromo, UnityEngine.Object.FindObjectsOfType(typeof(CrossPromo)).Single());
	}
}
