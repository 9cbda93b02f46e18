/*
 * Each test builds on the SceneTest harness, which starts the app in English with the start screen
 * up. Tests act through Scene taps and drags or Host mouse and pause calls, and advance simulated
 * time with Host.Run or Host.Frame. They then check the text that Scene.Describe returns, or
 * components found by name. Engine and flag state is static, so a test that changes a flag
 * restores it itself.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: clock time math, localization, the sound pool, tap spacing,
/// wrong answers and closing a popup early.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void MinuteHandPassingTwelveMovesTheHourAndHoursWrap()
	{
		Tap("home");
		Clock clock = Find<Clock>("Clock");
		clock.SetClockTo(10, 50);

		// From the 50 to the 10 minute mark, 80 pixels out, across 12 and back.
		Scene.Drag(442.72f, 424, 581.28f, 424);
		// Dragging the minute hand forward across 12 moves the hour from 10 to 11, and dragging
		// back undoes it.
		Assert.Equal("11:10", ClockLine("Clock"));
		Scene.Drag(581.28f, 424, 442.72f, 424);
		Assert.Equal("10:50", ClockLine("Clock"));

		// Each pair is the value written to CurrentTime and the value expected back, so -1 reads
		// 11 and 13 reads 1.
		foreach (float[] setAndRead in new[] { new[] { -1f, 11 }, new[] { 13f, 1 }, new[] { 25f, 12 }, new[] { -13f, 0 } })
		{
			clock.HourHand.CurrentTime = setAndRead[0];
			Assert.Equal(setAndRead[1], clock.HourHand.CurrentTime);
		}
	}

	[Fact]
	public void HourHandSnapsWhileDraggingOnlyWhereTheModeAsksAndTheDragSoundEnds()
	{
		Tap("hoursandminutes");
		// In this mode the hand snaps to 135, which is 225° clockwise, halfway between 7 and 8. It
		// does not follow the pointer's 215°.
		Assert.Equal(135, AngleWhileDraggingTheHourHandTo7());
		Assert.Contains("clockDrag_loop", Screen);
		Host.SetMouse(false, TowardHour(7));
		Host.Frame();
		Assert.DoesNotContain("clockDrag_loop", Screen);

		Tap("home");
		// On the home page the hand follows the pointer: 7·30+5 = 215° clockwise gives z = 360−215
		// = 145.
		Assert.Equal(145, AngleWhileDraggingTheHourHandTo7());
		// Releasing the mouse keeps the hand from being left held into the next test.
		Host.SetMouse(false, TowardHour(7));
		Host.Frame();
	}

	static float AngleWhileDraggingTheHourHandTo7()
	{
		Clock clock = Find<Clock>("Clock");
		clock.SetClockTo(3, 30);
		// Pressing 18 pixels right of the centre grabs the hour hand near its pivot. Each Frame
		// makes the press and the move land in separate frames.
		Host.SetMouse(true, new Vector3(530, 384));
		Host.Frame();
		Host.SetMouse(true, TowardHour(7));
		Host.Frame();
		return (float)Math.Round(clock.HourHand.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void BigClockReturnsToTheCurrentTime20SecondsAfterADragAndFollowsEachMinute()
	{
		Tap("home");
		// This gives the hour six hours from now in 1–12, so it never matches the current hour.
		// For example, 14h gives 19%12+1 = 8.
		int hour = (DateTime.Now.Hour + 5) % 12 + 1;
		DragHourHand(hour);
		Host.Run(19f);
		Assert.StartsWith(hour + ":", ClockLine("Clock"));
		// At 20.5 seconds the clock has returned to now. AssertShowsNow also accepts the previous
		// minute, in case a minute boundary passes.
		Host.Run(1.5f);
		AssertShowsNow(ClockLine("Clock"));

		Find<Clock>("Clock").SetClockTo(hour, 1);
		Host.Run(60f);
		AssertShowsNow(ClockLine("Clock"));
	}

	[Fact]
	public void LabelsTakeTheLanguageColumnOrEnglishAndAnUnknownKeyGivesTheMarker()
	{
		Host.DeviceLanguage = "ru";
		Host.Start(Scene.Build);
		Host.Frame();
		Assert.Contains("labels: Учим часы | Другие приложения в магазине\n", Screen);

		// There is no Japanese column, so the labels fall back to English.
		Host.DeviceLanguage = "ja";
		Host.Start(Scene.Build);
		Host.Frame();
		Assert.Contains("labels: Learn the clock | More apps in the store\n", Screen);
		Assert.Equal("### ERROR ### (please report to a developer)", LocalizationReader.Main.GetStringByKey("NO_SUCH_KEY"));

		// A resume with the same outside language keeps the open page.
		Tap("home");
		Host.Pause(true);
		Host.Pause(false);
		Host.Frame();
		Assert.StartsWith("pages: page_Home\n", Screen);
	}

	[Fact]
	public void AOneShotStopsTheOtherSoundsAndAnUnknownClipGivesZero()
	{
		AudioSystem.PlaySound("clockDrag_loop", true, null);
		Assert.Contains("sounds: theme, clockDrag_loop\n", Screen);

		Assert.Equal(1f, AudioSystem.PlaySound("Certain"), 3);
		Assert.Contains("sounds: Certain\n", Screen);
		// An unknown clip name returns 0 instead of playing.
		Assert.Equal(0, AudioSystem.PlaySound("NoSuchClip"));
	}

	[Fact]
	public void AFullPoolTakesTheSourceWithTheShortestClip()
	{
		AudioSystem.PlaySound("clockDrag_loop", true, null);
		AudioSystem.PlaySound("Info2", false, null, true);
		AudioSystem.PlaySound("Certain", false, null, true);

		// The loop is gone while theme stays, so the new sounds took the loop's source.
		Assert.Contains("sounds: theme, Certain, Info2\n", Screen);
	}

	[Fact]
	public void TapsCloserThanAFifthOfASecondAndBlockedTapsAreIgnored()
	{
		Scene.Tap("home");
		Host.Run(0.1f);
		// This tap comes only 0.1 seconds after the last one, so it is ignored and the page stays
		// Home.
		Scene.Tap("quarter");
		Host.Run(0.15f);
		Assert.StartsWith("pages: page_Home\n", Screen);

		Scene.Tap("quarter");
		Host.Run(0.5f);
		Assert.StartsWith("pages: page_Quarter\n", Screen);

		InteractionSpacer.block = true;
		try
		{
			Scene.Tap("home");
			Host.Run(0.5f);
			Assert.StartsWith("pages: page_Quarter\n", Screen);
		}
		finally
		{
			// Resetting the static flag keeps it from blocking taps in later tests.
			InteractionSpacer.block = false;
		}
	}

	[Fact]
	public void AWrongHourShowsWrongAndKeepsTheTask()
	{
		Tap("hoursandminutes", "game");
		int asked = JobTests.AskedHour();
		// asked%12+1 is the next hour, so 12 becomes 1, and it never equals the asked hour.
		DragHourHand(asked % 12 + 1);
		Tap("ok");

		Assert.Contains("popup: Wrong\n", Screen);
		Assert.Contains("sounds: Certain\n", Screen);
		Host.Run(2f);
		Assert.DoesNotContain("popup", Screen);
		Assert.Equal(asked, JobTests.AskedHour());
	}

	[Fact]
	public void AWrongClockShowsWrongAndKeepsTheRound()
	{
		Tap("toandpast", "game");
		Host.Run(3.1f);
		Tap("speaker");
		Game_ToAndPast game = Find<Game_ToAndPast>("page_ToAndPast_Game");
		string clocks = string.Join(",", game.Clocks.Select(Scene.TimeOf));

		// Tap names are 1-based, so the first clock whose minute hand is not at 15 gets +1.
		Tap("clock" + (Array.FindIndex(game.Clocks, c => c.MinuteHand.CurrentTime != 15) + 1));
		Assert.Contains("popup: Wrong\n", Screen);
		Host.Run(1.5f);
		Assert.DoesNotContain("popup", Screen);
		Assert.Equal(clocks, string.Join(",", game.Clocks.Select(Scene.TimeOf)));
	}

	[Fact]
	public void AClockPartDroppedFarFromItsPlaceGoesBackUnlocked()
	{
		Tap("clockparts", "game");
		Host.Run(5f);
		Transform three = Find<DigitPosition>("Digits").transform.Find("3");
		Vector2 rest = three.localPosition;

		// Index 2 holds the place of digit 3.
		Vector2 place = DigitPosition.DigitLocalPositions[2];
		JobTests.PlaceClockPart(three, new Vector2(place.x + 60, place.y));
		Host.Run(3f);

		// An enabled collider means the part can be dragged again.
		Assert.True(three.GetComponent<BoxCollider>().enabled);
		Assert.True(Vector2.Distance(three.localPosition, rest) < 1);
	}

	[Fact]
	public void ClosingHelpDuringItsFadeInClosesItAndItOpensAgain()
	{
		Tap("home");
		Scene.Tap("help");
		// At 0.06 seconds the title is still partway through its fade.
		Host.Run(0.06f);
		Assert.InRange(Find<UILabel>("HelpTitle").alpha, 0.02f, 0.9f);

		Scene.Tap("close");
		Host.Run(0.5f);
		Assert.StartsWith("pages: page_Home\n", Screen);
		// Closing early must re-enable the clock hand's collider.
		Assert.True(Find<ClockHand>("MinuteHand").GetComponent<BoxCollider>().enabled);

		Tap("help");
		// Scene.Tap returns true only when there is a close button to tap.
		Assert.True(Scene.Tap("close"));
	}
}
