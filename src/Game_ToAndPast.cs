/*
 * Quiz page where the child picks the clock that shows a spoken time. Initialize plays the intro
 * narration. Update waits out its length, then flashes the speaker button and starts the first
 * round silently. Each NewRound takes the next TimeTasks entry (hour, minutes) and gives the
 * clocks random distinct quarter modes; the clock that draws the wanted mode shows the task hour.
 * ClickedClock shows a Correct popup that leads to the next round or GameEnd, or a Wrong popup.
 * The clock buttons stay disabled until the task sound is first played.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game_ToAndPast : Page_Base
{
	public Clock[] Clocks;
	public UILabel TaskLabel;

	public GameObject CakeRightTop;
	public GameObject CakeRightBottom;
	public GameObject CakeLeftTop;
	public GameObject CakeLeftBottom;

	/// <summary>
	/// Each entry is (hour, minutes), with minutes 15, 30 or 45; AudioClipStrings holds the task
	/// sound for the round with the same index.
	/// </summary>
	public Vector2[] TimeTasks;
	public string[] AudioClipStrings;

	public UITexture TaskSoundTexture;
	public Texture TaskSoundIdle;
	public Texture TaskSoundPlaying;
	public UIButton[] DisableClockButtons;
	public UIButton DisableTaskSoundButton;

	/// <summary>
	/// Cleared by any PlayTaskSound call, so the AutoPlayTask coroutine plays only if the child has
	/// not played the task yet.
	/// </summary>
	private bool _autoPlayTask = true;

	// state
	private int _currentRound;
	/// <summary>
	/// Mode 1 to 4 stands for minutes (mode - 1) * 15; rounds only assign 2 to 4.
	/// </summary>
	private int _wantedMode;
	/// <summary>
	/// Update ends the intro or the task-sound state once Time.time - _soundStartTime reaches this
	/// value.
	/// </summary>
	private float _soundPlayingInSeconds;
	private float _soundStartTime;

	private bool _introPlaying;
	private bool _taskSoundPlaying;
    private bool _clockButtonsUnlocked;

	private Clock _wantedClock;
	private GameObject[] _cakeParts;

	private Vector3 _popupDeltaPosition;

	private List<Clock> _clocks;	// mutable list, to retrieve not twice the same clock on one page
	private List<int> _modes;		// mutable list, to retrieve not twice the same mode on one page
	private BoxCollider[] _disableClockColliders;
	private BoxCollider _disableTaskSoundCollider;

	/// <summary>
	/// Caches one collider per entry in DisableClockButtons, in the same order.
	/// </summary>
	void Start()
	{
		_popupDeltaPosition = new Vector3(-50, 50);

		_disableClockColliders = new BoxCollider[DisableClockButtons.Length];
		for (int i = 0; i < _disableClockColliders.Length; i++)
		{
			_disableClockColliders[i] = DisableClockButtons[i].GetComponent<BoxCollider>();
		}

		_disableTaskSoundCollider = DisableTaskSoundButton.GetComponent<BoxCollider>();
	}

	public override void Initialize()
	{
		foreach (Clock clock in Clocks)
		{
			clock.SetClockHandInputActive(false);
			clock.SetClockTo(0, 0);
		}

		SetTaskSoundButtonEnabled(false);
        SetClockButtonsEnabled(false);

		_soundStartTime = Time.time;
		_currentRound = -1;
		_introPlaying = true;
        _clockButtonsUnlocked = false;
		_autoPlayTask = true;

		// Parts are ordered clockwise from the top right, so showing the first n fills the cake
		// the way minutes pass.
		_cakeParts = new GameObject[4];
		_cakeParts[0] = CakeRightTop;
		_cakeParts[1] = CakeRightBottom;
		_cakeParts[2] = CakeLeftBottom;
		_cakeParts[3] = CakeLeftTop;

		StopTaskSound();

		// Timing starts when the delayed narration begins and allows one extra second. E.g. a 4 s
		// clip with NarratorDelay 1 ends the intro 6 s after Initialize.
		_soundStartTime = Time.time + AudioSystem.NarratorDelay;
		_soundPlayingInSeconds = AudioSystem.GetSoundClipByName("Exercise5").length + 1;

		Navigation.Main.InitializeClock(false, false, false, true);
		Navigation.Main.ShowInfoButton(false);

		// delay the help button too
		StartCoroutine("DelayHelpButton", AudioSystem.PlaySound("Exercise5", false, null, false, AudioSystem.NarratorDelay) + AudioSystem.NarratorDelay + 1f);
	}

    public override void OnContinue()
    {
        Navigation.Main.ShowInfoButton(false);
    }

    public override void OnExit()
    {
        Navigation.Main.ShowHelpButton(false);
        Navigation.Main.ShowInfoButton(true);
    }

	System.Collections.IEnumerator DelayHelpButton(float delay)
	{
		yield return new WaitForSeconds(delay);
		Navigation.Main.ShowHelpButton(true);
	}

	/// <summary>
	/// Does nothing outside the intro and task-sound states. Once the time runs out, a task sound
	/// only resets the speaker icon, while the intro starts round one without sound.
	/// </summary>
	void Update()
	{
		if (!_introPlaying && !_taskSoundPlaying)
		{
			return;
		}

		if (Time.time - _soundStartTime >= _soundPlayingInSeconds)
		{
			if (_taskSoundPlaying)
			{
				StopTaskSound();
			}
			else if (_introPlaying)
			{
				_introPlaying = false;
				SpeakerFlash();
				NewRound(false);
			}
		}
	}

	public void ClickedClock(Clock clock)
	{
		if (clock == _wantedClock)
		{
			// we found the right clock
			Popup.CallbackFunction callback;
			// Rounds before the last index lead to a new round; e.g. with 5 tasks, rounds 0 to 3
			// continue and round 4 leads to GameEnd.
			if (_currentRound < TimeTasks.Length - 1)
			{
				// start new round when done with commendation
				callback = () => NewRound();
			}
			else
			{
				// or finish if all exercises are played
				callback = GameEnd;
			}

			Popup.Correct.transform.localPosition = clock.transform.localPosition + _popupDeltaPosition;
			// The popup lasts the commendation length plus half a second.
			Popup.Correct.ShowPopup(.5f + AudioSystem.PlaySound(AudioSystem.GetRandomCommendation()), callback);
		}
		else
		{
			Popup.Wrong.transform.localPosition = clock.transform.localPosition + _popupDeltaPosition;
			Popup.Wrong.ShowPopup(AudioSystem.PlaySound("Certain"));
		}
	}

	/// <summary>
	/// The first call unlocks the clock buttons. Every call ends the intro state, so Update times
	/// this clip instead.
	/// </summary>
	public void PlayTaskSound()
	{
        if (!_clockButtonsUnlocked)
        {
            _clockButtonsUnlocked = true;
            SetClockButtonsEnabled(true);
        }

		if (_introPlaying)
		{
			_introPlaying = false;
		}

		if (_autoPlayTask)
		{
			_autoPlayTask = false;
		}

		_soundStartTime = Time.time;
		TaskSoundTexture.mainTexture = TaskSoundPlaying;
		_taskSoundPlaying = true;

		_soundPlayingInSeconds = AudioSystem.GetSoundClipByName(AudioClipStrings[_currentRound]).length;

		AudioSystem.PlaySound(AudioClipStrings[_currentRound]);
	}

	private void StopTaskSound()
	{
		TaskSoundTexture.mainTexture = TaskSoundIdle;
		_taskSoundPlaying = false;
	}

	void GameEnd()
	{
		AudioSystem.PlaySound(AudioSystem.GetRandomFinishForExercise(5));
		Popup.Congrats.ShowPopup(4.5f, null, Navigation.Main.ButtonToAndPast);
	}

	/// <summary>
	/// ResetData runs before the increment, so the clock and mode pools are full for every round;
	/// the first call moves _currentRound from -1 to 0.
	/// </summary>
	void NewRound(bool playSound = true)
	{
		ResetData();

		// new round: calculate time, mode and position
		_currentRound++;

		// determine mode
		switch ((int)TimeTasks[_currentRound].y)
		{
			case 15:
				_wantedMode = 2;
				break;
			case 30:
				_wantedMode = 3;
				break;
			case 45:
				_wantedMode = 4;
				break;
			// Unsupported minutes keep the previous round's mode.
			default:
				Debug.LogWarning("[Game_ToAndPast] WARNING: Couldn't find mode for " + (int)TimeTasks[_currentRound].y + " minutes! (only 3 modes supported: 15, 30 and 45)");
				break;
		}

		// calculate time
		int shownHour = (int)TimeTasks[_currentRound].x;
		int spokenHour = shownHour;

		if (_wantedMode > 2)
		{
			// 11 past doesn't make sense, e.g.. so add one hour for "to" modes
			spokenHour++;
		}

		// Each clock takes a random remaining clock slot and a random remaining mode. The one that
		// draws the wanted mode becomes _wantedClock with the task hour, and others get a random
		// hour from 1 to 12. E.g. mode 3 sets 30 minutes.
		for (int i = 0; i < Clocks.Length; i++)
		{
			int index = Random.Range(0, _clocks.Count);
			int randomMode = _modes[Random.Range(0, _modes.Count)];

			int hourHand;
			// if the first card is going to be the wanted card, set the clock to be the time we want
			if (randomMode == _wantedMode)
			{
				hourHand = shownHour;
				_wantedClock = _clocks[index];
			}
			else
			{
				// else show a random time
				hourHand = Random.Range(1, 13);
			}

			_clocks[index].SetClockTo(hourHand, (randomMode - 1) * 15);

			// remove clock from list, so it won't appear again
			_clocks.RemoveAt(index);
			// remove mode from list, so it won't appear again
			_modes.Remove(randomMode);
		}

		// show the parts of the cake
		for (int i = 1; i < _wantedMode; i++)
		{
			// Shows wantedMode - 1 parts; e.g. mode 3 (30 minutes) shows the two right-hand parts.
			_cakeParts[i-1].SetActive(true);
		}

		if (playSound)
		{
			PlayTaskSound();
		}
	}

	/// <summary>
	/// Enables and flashes the speaker button, then auto-plays the task after 4 s unless the child
	/// plays it first.
	/// </summary>
	private void SpeakerFlash()
	{
		SetTaskSoundButtonEnabled(true);
		TextureFlash flash = TaskSoundTexture.gameObject.AddComponent<TextureFlash>();
		flash.StartFlashing(3, 10, new Color(0.64f, 0.91f, 0.518f));
		StartCoroutine("AutoPlayTask");
	}

	System.Collections.IEnumerator AutoPlayTask()
	{
		yield return new WaitForSeconds(4f);

		if (_autoPlayTask)
		{
			PlayTaskSound();
		}
	}

	/// <summary>
	/// Refills the clock pool and the modes 1 to 4, and hides every cake part.
	/// </summary>
	void ResetData()
	{
		_clocks = new List<Clock>(4);
		_clocks.AddRange(Clocks);

		_modes = new List<int>(4);
		for (int i = 1; i <= 4; i++)
		{
			_modes.Add(i);
		}

		foreach (GameObject cakePart in _cakeParts)
		{
			cakePart.SetActive(false);
		}
	}

	/// <summary>
	/// When disabling, each UIButton is turned off before the colliders; when enabling, the
	/// colliders come back first.
	/// </summary>
	private void SetClockButtonsEnabled(bool setEnabled)
	{
		if (!setEnabled)
		{
			foreach (var button in DisableClockButtons)
			{
				button.enabled = setEnabled;
			}
		}
		foreach (var buttonCollider in _disableClockColliders)
		{
			buttonCollider.enabled = setEnabled;
		}
		if (setEnabled)
		{
			foreach (var button in DisableClockButtons)
			{
				button.enabled = setEnabled;
			}
		}
	}

	/// <summary>
	/// Uses the same ordering as the clock buttons: the UIButton is disabled before its collider
	/// and enabled after it.
	/// </summary>
	private void SetTaskSoundButtonEnabled(bool setEnabled)
	{
		if (!setEnabled)
		{
			DisableTaskSoundButton.enabled = setEnabled;
		}
		_disableTaskSoundCollider.enabled = setEnabled;
		if (setEnabled)
		{
			DisableTaskSoundButton.enabled = setEnabled;
		}
	}
}
