// The scene that Unity would load as level 0, built with the app's own classes and fields, and
// what the screen shows of it. Screen pixels map 1:1 onto the UI: (512, 384) is the centre, where
// the clocks stand. Taps go to the buttons, as NGUI would send them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;

/// <summary>
/// Build must run before Tap or Describe, because both read the static Buttons and Cover that only
/// Build fills.
/// </summary>
public static class Scene
{
	/// <summary>
	/// For each tap name, its buttons and what a tap on each calls.
	/// </summary>
	public static readonly Dictionary<string, List<KeyValuePair<GameObject, Action>>> Buttons = new Dictionary<string, List<KeyValuePair<GameObject, Action>>>();

	/// <summary>
	/// The start page's fade-out texture, kept here so that Describe can report it while it is
	/// active and its alpha is above zero.
	/// </summary>
	public static UITexture Cover;

	public static void Build()
	{
		// Clearing first means a second Build does not leave taps pointing at objects from an
		// earlier build.
		Buttons.Clear();
		// Only the three top-level objects are listed here; everything made with Make hangs below
		// one of them and stays inactive in the hierarchy until the final loop.
		List<GameObject> roots = new List<GameObject>();

		// Built inactive, so that every field is set before Awake runs.
		GameObject mainCamera = Root(roots, "Main Camera");
		// Camera.main finds this camera by the tag alone.
		mainCamera.tag = "MainCamera";
		// A size of half the screen height makes the view 768 units high over 768 pixels, so one
		// world unit is one screen pixel.
		mainCamera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		Root(roots, "CrossPromo").AddComponent<CrossPromo>();

		Transform ui = Root(roots, "UI Root").transform;
		GameObject uiCamera = Make("Camera", ui, 0, 0);
		uiCamera.tag = "Camera";
		// At z -10 this camera's rays, which run along +z, start in front of the UI, which lies at
		// z 0.
		uiCamera.transform.localPosition = new Vector3(0, 0, -10);
		uiCamera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		Make("AudioSources", ui, 0, 0).tag = "AudioSources";
		LocalizationReader reader = Make("LocalizationReader", ui, 0, 0).AddComponent<LocalizationReader>();
		Make("GarrozaIntro", ui, 0, 0).AddComponent<GarrozaIntro>();
		Navigation navigation = Make("Navigation", ui, 0, 0).AddComponent<Navigation>();

		// The two corners sit 200 left and 150 up, and 200 right and 150 down, from the centre,
		// which gives a 400 by 300 box; Describe prints the rect this camera ends up with.
		UIViewport viewport = Make("Viewport Camera", ui, 0, 0).AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Make("ViewportTopLeft", ui, -200, 150).transform;
		viewport.bottomRight = Make("ViewportBottomRight", ui, 200, -150).transform;

		// The big clock, shown by the mode pages.
		navigation.Clock = MakeClock("Clock", ui, 0, 0);
		// It starts hidden; Navigation.InitializeClock turns it on for a page, and
		// ButtonStartScreen turns it off again.
		navigation.Clock.gameObject.SetActive(false);

		Transform menu = Make("Menu", ui, 0, 0).transform;
		// Taps find buttons by tap name, not by position; these sit along the top at y 350 in
		// steps of 100, and mute sits in the bottom-right corner.
		Button("home", menu, -450, 350, navigation.ButtonHome);
		Button("clockparts", menu, -350, 350, navigation.ButtonClockParts);
		Button("hoursandminutes", menu, -250, 350, navigation.ButtonHoursAndMinutes);
		Button("quarter", menu, -150, 350, navigation.ButtonQuarter);
		Button("toandpast", menu, -50, 350, navigation.ButtonToAndPast);
		navigation.InfoButton = Button("info", menu, 250, 350, navigation.ButtonInfo);
		navigation.HelpButton = Button("help", menu, 350, 350, navigation.ButtonHelp);
		navigation.HelpButton.SetActive(false);
		Button("back", menu, 450, 350, navigation.ButtonBack);
		Button("mute", menu, 450, -350, navigation.ButtonMute);

		ModeInfo modeInfo = Make("ModeInfo", ui, 0, 300).AddComponent<ModeInfo>();
		navigation.ModeInfo = modeInfo;
		// Index i of Keys and Colors is the mode number that Navigation.OpenMode passes: 0 is Home
		// and 4 is ToAndPast.
		modeInfo.Keys = new[] { "MODE_HOME", "MODE_CLOCKPARTS", "MODE_HOURSANDMINUTES", "MODE_QUARTER", "MODE_TOANDPAST" };
		modeInfo.Colors = new[] { new Color(1f, 0.8f, 0.2f), new Color(0.3f, 0.6f, 1f), new Color(0.9f, 0.3f, 0.3f), new Color(0.4f, 0.8f, 0.4f), new Color(0.7f, 0.4f, 0.9f) };
		modeInfo.LocaReader = reader;
		Make("ModeName", modeInfo.transform, 0, 0).AddComponent<UILabel>();
		Make("Header", modeInfo.transform, 0, 0).AddComponent<UITexture>();
		modeInfo.StartScreenButton = Button("start", modeInfo.transform, -450, 0, navigation.ButtonStartScreen).GetComponent<UIButton>();

		// Pages: all active while the scene loads; Navigation hides all but the start page.
		Default_Splash splash = Make("page_StartScreen", ui, 0, 0).AddComponent<Default_Splash>();
		navigation.StartPage = splash;
		// The start page gets a clock of its own, apart from navigation.Clock.
		MakeClock("Clock", splash.transform, 0, 0);
		Label("Title", splash.transform, "START_TITLE");
		Label("MoreApps", splash.transform, "START_MOREAPPS").gameObject.AddComponent<MoreApps_KeyReplacement>();
		Button("imprint", splash.transform, 450, -300, navigation.ButtonImprint);
		// Cover and the splash page's FadeOutTexture are the same UITexture.
		Cover = splash.FadeOutTexture = Make("FadeOut", splash.transform, 0, 0).AddComponent<UITexture>();

		Default_Help help = Make("page_Help", ui, 0, 0).AddComponent<Default_Help>();
		navigation.HelpPage = help;
		// A null key adds no LocalizationLabel, so nothing here sets this text; ModeInfo holds the
		// label instead.
		modeInfo.LabelHelpTitle = Label("HelpTitle", help.transform, null);
		// One scroll view serves as both the help page's ScrollView and ModeInfo's BodyScrollView.
		help.ScrollView = modeInfo.BodyScrollView = Make("ScrollView", help.transform, 0, 0).AddComponent<UIScrollView>();
		modeInfo.LabelHelpBody = Label("HelpBody", help.ScrollView.transform, null);
		help.FadeInObjects = new UIWidget[] { Make("Background", help.transform, 0, 0).AddComponent<UIWidget>(), modeInfo.LabelHelpTitle, modeInfo.LabelHelpBody };
		// The help and imprint close buttons share the tap name "close"; Tap tries the help one
		// first and skips it while its page is inactive.
		help.Button = Button("close", help.transform, 300, 200, help.CloseWindow);

		Default_Imprint imprint = Make("page_Imprint", ui, 0, 0).AddComponent<Default_Imprint>();
		navigation.ImprintPage = imprint;
		UILabel imprintText = Label("ImprintText", imprint.transform, "IMPRINT_TEXT");
		imprintText.gameObject.AddComponent<ImprintKeyReplacement>();
		imprint.FadeInObjects = new UIWidget[] { Make("Background", imprint.transform, 0, 0).AddComponent<UIWidget>(), imprintText };
		imprint.Button = Button("close", imprint.transform, 300, 200, imprint.CloseWindow);

		Default_Home home = Make("page_Home", ui, 0, 0).AddComponent<Default_Home>();
		// Made without Button, so it has no collider and no tap name.
		home.SkipButton = Make("Skip", home.transform, 400, -300);
		Default_ClockParts clockParts = Make("page_ClockParts", ui, 0, 0).AddComponent<Default_ClockParts>();
		Default_HoursAndMinutes hoursAndMinutes = Make("page_HoursAndMinutes", ui, 0, 0).AddComponent<Default_HoursAndMinutes>();
		Default_ToAndPast toAndPast = Make("page_ToAndPast", ui, 0, 0).AddComponent<Default_ToAndPast>();
		// The three "game" buttons share one tap name, and only the one on the shown page passes
		// Tap's activity check; Home and Quarter get none.
		foreach (Page_Base page in new Page_Base[] { clockParts, hoursAndMinutes, toAndPast })
			Button("game", page.transform, 350, -300, navigation.ButtonGame);
		// The order is the mode number, so DefaultPages[mode] is what OpenMode opens.
		navigation.DefaultPages = new Page_Base[] { home, clockParts, hoursAndMinutes, Make("page_Quarter", ui, 0, 0).AddComponent<Default_Quarter>(), toAndPast };

		Info_ClockParts infoClockParts = Make("page_ClockParts_Info", ui, 0, 0).AddComponent<Info_ClockParts>();
		infoClockParts.MovieAnimation = Make("Movie", infoClockParts.transform, 0, 0).AddComponent<Animation>();
		Info_HoursAndMinutes infoHoursAndMinutes = Make("page_HoursAndMinutes_Info", ui, 0, 0).AddComponent<Info_HoursAndMinutes>();
		infoHoursAndMinutes.MovieAnimation = Make("Movie", infoHoursAndMinutes.transform, 0, 0).AddComponent<Animation>();
		Info_Quarter infoQuarter = Make("page_Quarter_Info", ui, 0, 0).AddComponent<Info_Quarter>();
		infoQuarter.MovieAnimation = Make("Movie", infoQuarter.transform, 0, 0).AddComponent<Animation>();
		Info_ToAndPast infoToAndPast = Make("page_ToAndPast_Info", ui, 0, 0).AddComponent<Info_ToAndPast>();
		infoToAndPast.MovieAnimation = Make("Movie", infoToAndPast.transform, 0, 0).AddComponent<Animation>();
		navigation.InfoPages = new Page_Base[] { Make("page_Home_Info", ui, 0, 0).AddComponent<Info_Home>(), infoClockParts, infoHoursAndMinutes, infoQuarter, infoToAndPast };

		// Slots 0 and 3, Home and Quarter, have no game page.
		navigation.GamePages = new Page_Base[] { null, ClockPartsGame(ui), HoursAndMinutesGame(ui), null, ToAndPastGame(ui) };

		// Type is set while the UI root is still inactive, so Popup.Awake sees it and files each
		// popup under Congrats, Correct or Wrong.
		foreach (Popup.PopupType type in Enum.GetValues(typeof(Popup.PopupType)))
			Make(type.ToString(), ui, 0, 0).AddComponent<Popup>().Type = type;

		// The roots switch on in list order: the main camera, then CrossPromo, then the UI root.
		foreach (GameObject root in roots)
			root.SetActive(true);
	}

	/// <summary>
	/// The game's own clock: hands and digits lie apart at the markers of ClockParts_Positions,
	/// digits 1 to 6 on the left, 7 to 12 on the right, the hands below.
	/// </summary>
	static Page_Base ClockPartsGame(Transform ui)
	{
		Game_ClockParts game = Make("page_ClockParts_Game", ui, 0, 0).AddComponent<Game_ClockParts>();
		Transform positions = Make("ClockParts_Positions", game.transform, 0, 0).transform;
		Transform clock = Make("Clock", game.transform, 0, 0).transform;
		// The hand sprites get sizes of 16 by 100 and 12 by 150 so that CalculateBounds returns a
		// real box for each.
		Make("Sprite", Make("HourHand", clock, 0, 0).transform, 0, 0).AddComponent<UIWidget>().SetDimensions(16, 100);
		Make("Sprite", Make("MinuteHand", clock, 0, 0).transform, 0, 0).AddComponent<UIWidget>().SetDimensions(12, 150);
		// These markers carry the same names as the hands and digits they stand for.
		Make("HourHand", positions, -250, -330);
		Make("MinuteHand", positions, 250, -330);

		Transform digits = Make("Digits", clock, 0, 0).transform;
		digits.gameObject.AddComponent<DigitPosition>();
		for (int digit = 1; digit <= 12; digit++)
		{
			UILabel label = Label(digit.ToString(), digits, null);
			label.text = digit.ToString();
			Make("Dot", label.transform, 0, 0).AddComponent<UIWidget>().SetDimensions(40, 40);
			// Digits 1 to 6 sit at x -440 and 7 to 12 at x 440, with y = 250 - 100 × ((digit - 1)
			// % 6). For example, digit 1 goes to (-440, 250), 6 to (-440, -250), 7 to (440, 250)
			// and 12 to (440, -250).
			Make(digit.ToString(), positions, digit <= 6 ? -440 : 440, 250 - 100 * ((digit - 1) % 6));
		}
		return game;
	}

	static Page_Base HoursAndMinutesGame(Transform ui)
	{
		Game_HoursAndMinutes game = Make("page_HoursAndMinutes_Game", ui, 0, 0).AddComponent<Game_HoursAndMinutes>();
		game.TaskLabel = Label("TaskLabel", game.transform, null);
		// This minute hand has no collider and starts inactive; only the hour hand, made with
		// Hand, gets a collider, and it links to this one through OtherHand.
		ClockHand minuteHand = Make("MinuteHand", game.transform, 0, 0).AddComponent<ClockHand>();
		minuteHand.MinuteHand = true;
		minuteHand.gameObject.SetActive(false);
		game.HourHand = Hand("HourHand", game.transform, 120);
		game.HourHand.OtherHand = minuteHand;
		Button("ok", game.transform, 300, -250, game.ClickedOK);
		Button("task", game.transform, 0, 250, game.ClickedTask);
		return game;
	}

	static Page_Base ToAndPastGame(Transform ui)
	{
		Game_ToAndPast game = Make("page_ToAndPast_Game", ui, 0, 0).AddComponent<Game_ToAndPast>();
		game.TaskLabel = Label("TaskLabel", game.transform, "GAME_TOANDPAST_TASK");
		game.Clocks = new Clock[4];
		game.DisableClockButtons = new UIButton[4];
		for (int i = 0; i < 4; i++)
		{
			// The four clocks form a 2 by 2 grid: i 0 at (-250, 150), 1 at (250, 150), 2 at (-250,
			// -150) and 3 at (250, -150).
			Clock clock = game.Clocks[i] = MakeClock("Clock" + (i + 1), game.transform, i % 2 == 0 ? -250 : 250, i < 2 ? 150 : -150);
			// The game sets these clocks; they do not follow the current time.
			clock.enabled = false;
			ClickableClock clickable = clock.gameObject.AddComponent<ClickableClock>();
			clickable.ToAndPastGame = game;
			// Tap only calls a button whose UIButton is enabled, so these components, which the
			// game holds, decide whether a clock can be tapped.
			game.DisableClockButtons[i] = clock.gameObject.AddComponent<UIButton>();
			// The clocks tap as clock1 to clock4, each through a 200 by 200 collider.
			Tappable("clock" + (i + 1), clock.gameObject, 200, clickable.ClickedClock);
		}

		// Each cake piece lies 30 pixels from the centre, toward its own quarter.
		game.CakeRightTop = Make("CakeRightTop", game.transform, 30, 30).AddComponent<UITexture>().gameObject;
		game.CakeRightBottom = Make("CakeRightBottom", game.transform, 30, -30).AddComponent<UITexture>().gameObject;
		game.CakeLeftBottom = Make("CakeLeftBottom", game.transform, -30, -30).AddComponent<UITexture>().gameObject;
		game.CakeLeftTop = Make("CakeLeftTop", game.transform, -30, 30).AddComponent<UITexture>().gameObject;

		// TimeTasks and AudioClipStrings pair by index: (3, 15) goes with QuarterPast3 and (10,
		// 45) with QuarterTo11.
		game.TimeTasks = new[] { new Vector2(3, 15), new Vector2(7, 30), new Vector2(10, 45), new Vector2(12, 15) };
		game.AudioClipStrings = new[] { "QuarterPast3", "HalfPast7", "QuarterTo11", "QuarterPast12" };

		game.TaskSoundIdle = new Texture { name = "speaker_idle" };
		game.TaskSoundPlaying = new Texture { name = "speaker_playing" };
		game.TaskSoundTexture = Make("speaker", game.transform, 0, 300).AddComponent<UITexture>();
		// Tapping the speaker requires this UIButton to be enabled, as with the clocks.
		game.DisableTaskSoundButton = game.TaskSoundTexture.gameObject.AddComponent<UIButton>();
		Tappable("speaker", game.TaskSoundTexture.gameObject, 80, game.PlayTaskSound);
		return game;
	}

	static GameObject Root(List<GameObject> roots, string name)
	{
		GameObject root = new GameObject(name);
		// The root goes into roots inactive; Build switches it on only after every field is set.
		root.SetActive(false);
		roots.Add(root);
		return root;
	}

	static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		// The position is local to the parent, with z left at 0.
		gameObject.transform.localPosition = new Vector3(x, y);
		return gameObject;
	}

	static GameObject Button(string tapName, Transform parent, float x, float y, Action onTap)
	{
		// The tap name also becomes the object's name.
		GameObject button = Make(tapName, parent, x, y);
		button.AddComponent<UIButton>();
		Tappable(tapName, button, 80, onTap);
		return button;
	}

	static void Tappable(string tapName, GameObject button, float size, Action onTap)
	{
		// The collider is a flat size × size square; one tap name can hold several buttons, kept
		// in the order they were registered.
		button.AddComponent<BoxCollider>().size = new Vector3(size, size, 0);
		if (!Buttons.ContainsKey(tapName))
			Buttons[tapName] = new List<KeyValuePair<GameObject, Action>>();
		Buttons[tapName].Add(new KeyValuePair<GameObject, Action>(button, onTap));
	}

	static UILabel Label(string name, Transform parent, string key)
	{
		UILabel label = Make(name, parent, 0, 0).AddComponent<UILabel>();
		if (key != null)
			label.gameObject.AddComponent<LocalizationLabel>().Placeholder = key;
		return label;
	}

	/// <summary>
	/// A hand grabs within half its collider size around the clock's centre; the hour hand is
	/// tried first, so the minute hand is grabbed outside 60 pixels.
	/// </summary>
	static ClockHand Hand(string name, Transform parent, float size)
	{
		ClockHand hand = Make(name, parent, 0, 0).AddComponent<ClockHand>();
		hand.gameObject.AddComponent<BoxCollider>().size = new Vector3(size, size, 0);
		return hand;
	}

	static Clock MakeClock(string name, Transform parent, float x, float y)
	{
		// The hour hand's collider is 120 across and the minute hand's 200, and each hand's
		// OtherHand points at the other.
		Clock clock = Make(name, parent, x, y).AddComponent<Clock>();
		clock.HourHand = Hand("HourHand", clock.transform, 120);
		clock.MinuteHand = Hand("MinuteHand", clock.transform, 200);
		clock.MinuteHand.MinuteHand = true;
		clock.HourHand.OtherHand = clock.MinuteHand;
		clock.MinuteHand.OtherHand = clock.HourHand;
		return clock;
	}

	/// <summary>
	/// Taps the first shown button of that name whose collider and button are on, as on the
	/// device; false when there is none.
	/// </summary>
	public static bool Tap(string name)
	{
		List<KeyValuePair<GameObject, Action>> buttons;
		if (!Buttons.TryGetValue(name, out buttons))
			return false;

		// Buttons are tried in registration order, and only the first one that qualifies is
		// called.
		foreach (KeyValuePair<GameObject, Action> button in buttons)
		{
			// Every registered object carries a UIButton: Button adds one, and the clocks and the
			// speaker get one before Tappable.
			UIButton uiButton = button.Key.GetComponent<UIButton>();
			if (button.Key.activeInHierarchy && button.Key.GetComponent<BoxCollider>().enabled && uiButton.enabled)
			{
				button.Value();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Presses at the first point, moves to the second over ten frames and lets go.
	/// </summary>
	public static void Drag(float x, float y, float x2, float y2)
	{
		// Steps 0 to 10 give 11 pressed frames; the first is the press-down frame. For example,
		// from (0, 0) to (100, 0), step 5 is at (50, 0).
		for (int step = 0; step <= 10; step++)
		{
			Host.SetMouse(true, new Vector3(x + (x2 - x) * step / 10, y + (y2 - y) * step / 10));
			Host.Frame();
		}
		// This frame, with the button no longer held, is the one where GetMouseButtonUp is true,
		// at the end point.
		Host.SetMouse(false, new Vector3(x2, y2));
		Host.Frame();
	}

	static IEnumerable<T> Shown<T>()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	public static string TimeOf(Clock clock)
	{
		// The hour hand's value is floored to whole hours and the minute value rounded, then the
		// total wraps at 720. For example, 3.5 and 14.6 give 180 + 15 = 195, and 59.6 rounds to
		// 60, rolling over to the next hour.
		int minutes = ((int)Math.Floor(clock.HourHand.CurrentTime) * 60 + (int)Math.Round(clock.MinuteHand.CurrentTime)) % 720;
		// 195 prints as "3:15"; anything under 60 shows hour 12, so 5 prints as "12:05".
		return (minutes < 60 ? 12 : minutes / 60) + ":" + (minutes % 60).ToString("00");
	}

	/// <summary>
	/// The open pages, the text of each visible label, the popups, each shown clock's time, the
	/// viewport, the sounds playing and the white cover while it fades.
	/// </summary>
	public static string Describe()
	{
		StringBuilder screen = new StringBuilder();
		// Only objects whose name begins with page_ are listed.
		screen.AppendLine("pages: " + string.Join(", ", Shown<Page_Base>().Select(p => p.name).Where(n => n.StartsWith("page_"))));
		// Labels with empty text or alpha 0 are left out; alpha below 0.99 is printed, so 0.5
		// gives "(alpha 0.50)".
		screen.AppendLine("labels: " + string.Join(" | ", Shown<UILabel>().Where(l => l.text != "" && l.alpha > 0).Select(l => l.text + (l.alpha < 0.99f ? string.Format(" (alpha {0:F2})", l.alpha) : ""))));
		foreach (Popup popup in Shown<Popup>())
			screen.AppendLine("popup: " + popup.name);
		foreach (Clock clock in Shown<Clock>())
			screen.AppendLine("clock " + clock.name + ": " + TimeOf(clock));
		// Hands under a Clock are covered by that clock's time line, so only loose hands, such as
		// the hours-and-minutes game's, are printed on their own.
		foreach (ClockHand hand in Shown<ClockHand>().Where(h => h.transform.parent.GetComponent<Clock>() == null))
			screen.AppendLine(string.Format("hand {0}: {1:F1}", hand.name, hand.CurrentTime));
		foreach (UIViewport viewport in Shown<UIViewport>())
		{
			Rect rect = viewport.GetComponent<Camera>().rect;
			// The rect is in fractions of the screen, so a full screen prints x 0.00 y 0.00 w 1.00
			// h 1.00.
			screen.AppendLine(string.Format("viewport: x {0:F2} y {1:F2} w {2:F2} h {3:F2}", rect.x, rect.y, rect.width, rect.height));
		}
		screen.AppendLine("sounds: " + string.Join(", ", Shown<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name + (s.mute ? " (muted)" : ""))));
		// Reading Cover here is why Build must have run first.
		if (Cover.gameObject.activeInHierarchy && Cover.alpha > 0)
			screen.AppendLine(string.Format("white cover: alpha {0:F2}", Cover.alpha));
		return screen.ToString();
	}
}
