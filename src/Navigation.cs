using UnityEngine;
using System.Collections;

/// <summary>
/// Opens one page at a time, with the help and imprint popup pages over it. The per-mode arrays
/// follow ModeInfo's help order: Home, ClockParts, HoursAndMinutes, Quarter, ToAndPast.
/// </summary>
public class Navigation : MonoBehaviour
{
	public static Navigation Main;

	public Clock Clock;
	public GameObject HelpButton;
	public GameObject InfoButton;
	public ModeInfo ModeInfo;

	public Page_Base StartPage;
	public Page_Base HelpPage;
	public Page_Base ImprintPage;

	public Page_Base[] DefaultPages;
	public Page_Base[] InfoPages;
	// Home and Quarter have no game.
	public Page_Base[] GamePages;

	private static bool _muted;

	private int _currentMode;
	private Page_Base _currentPage;
	private Page_Base _popupPage;

	void Awake()
	{
		Main = this;
	}

	/// <summary>
	/// Every page is active when the scene loads, so that all Awakes run; all but the start page
	/// are hidden here.
	/// </summary>
	void Start()
	{
		AudioSystem.InitializeSounds();

		foreach (Page_Base[] pages in new Page_Base[][] { DefaultPages, InfoPages, GamePages, new Page_Base[] { HelpPage, ImprintPage } })
		{
			foreach (Page_Base page in pages)
			{
				if (page != null && page != StartPage)
					page.gameObject.SetActive(false);
			}
		}

		OpenPage(StartPage);
	}

	public void ButtonHome()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenMode(0);
	}

	public void ButtonClockParts()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenMode(1);
	}

	public void ButtonHoursAndMinutes()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenMode(2);
	}

	public void ButtonQuarter()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenMode(3);
	}

	public void ButtonToAndPast()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenMode(4);
	}

	public void ButtonInfo()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenPage(InfoPages[_currentMode]);
	}

	public void ButtonGame()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenPage(GamePages[_currentMode]);
	}

	public void ButtonHelp()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenPopupPage(HelpPage);
	}

	public void ButtonImprint()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		OpenPopupPage(ImprintPage);
	}

	/// <summary>
	/// Closes an open popup page; from an info or game page, goes to the mode's default page.
	/// </summary>
	public void ButtonBack()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;

		if (_popupPage != null)
		{
			_popupPage.OnExit();
			_popupPage.gameObject.SetActive(false);
			_popupPage = null;
			_currentPage.OnContinue();
		}
		else if (_currentPage == InfoPages[_currentMode] || _currentPage == GamePages[_currentMode])
		{
			OpenPage(DefaultPages[_currentMode]);
		}
	}

	/// <summary>
	/// The header's start-screen button: the start page has its own clock, so the big one is
	/// hidden again, as at the start.
	/// </summary>
	public void ButtonStartScreen()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		Clock.gameObject.SetActive(false);
		OpenPage(StartPage);
	}

	public void ButtonMute()
	{
		if (InteractionSpacer.IsTooNarrow())
			return;
		_muted = !_muted;
		AudioSystem.SetMuted(_muted);
	}

	/// <summary>
	/// A shown clock is set to the current time.
	/// </summary>
	public void InitializeClock(bool showHands, bool snapHourHand, bool handInput, bool showClock)
	{
		Clock.gameObject.SetActive(showClock);
		Clock.HourHand.gameObject.SetActive(showHands);
		Clock.MinuteHand.gameObject.SetActive(showHands);
		Clock.HourHand.SnapWhileDragging = snapHourHand;
		Clock.SetClockHandInputActive(handInput);

		if (showClock)
			Clock.SetClockToCurrentTime();
	}

	public void ShowHelpButton(bool show)
	{
		HelpButton.SetActive(show);
	}

	public void ShowInfoButton(bool show)
	{
		InfoButton.SetActive(show);
	}

	public void SetClockInputEnabled(bool inputEnabled)
	{
		Clock.SetClockHandInputActive(inputEnabled);
	}

	private void OpenMode(int mode)
	{
		_currentMode = mode;
		ModeInfo.ApplyLabel(ModeInfo.Keys[mode]);
		ModeInfo.ApplyHelpLabel(mode);
		OpenPage(DefaultPages[mode]);
	}

	private void OpenPage(Page_Base page)
	{
		if (_currentPage != null)
		{
			_currentPage.OnExit();
			_currentPage.gameObject.SetActive(false);
		}

		_currentPage = page;
		ShowPage(page);
	}

	private void OpenPopupPage(Page_Base page)
	{
		_popupPage = page;
		ShowPage(page);
	}

	private void ShowPage(Page_Base page)
	{
		page.gameObject.SetActive(true);
		StartCoroutine(InitializeNextFrame(page));
	}

	/// <summary>
	/// Unity runs a page's Start only before its first Update, so Initialize waits a frame.
	/// </summary>
	private IEnumerator InitializeNextFrame(Page_Base page)
	{
		yield return null;
		page.Initialize();
	}
}
