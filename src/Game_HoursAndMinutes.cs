using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_HoursAndMinutes : Page_Base
{
	private const int MAX_HOURS = 12;
	
	//Public so Unity can access these
	public UILabel TaskLabel;
	public ClockHand HourHand;
	public int RoundsUntilWin = 5;
	
	//Stuff we need
	private int _wantedTime;
	private int _wonRounds;
	private List<int> _listOfNumbers;

	public override void OnContinue ()
	{
		Navigation.Main.ShowInfoButton(false);
	}

	public override void Initialize ()
	{
		_wonRounds = 0;
		_listOfNumbers = new List<int>(MAX_HOURS);
		//Fill list: 1-MAX_HOURS
		for(int i=1; i<=MAX_HOURS; i++)
			_listOfNumbers.Add(i);

		NewRandomWantedTime();
		
		Navigation.Main.InitializeClock(false, false, false, true);
		Navigation.Main.ShowInfoButton(false);

		//There's no house, just wait for delay then show help
		StartCoroutine("DelayHelpButton", AudioSystem.PlaySound("Exercise3", false, null, false, AudioSystem.NarratorDelay) + AudioSystem.NarratorDelay + 1f);
	}

	public override void OnExit()
	{
		Navigation.Main.ShowHelpButton(false);
		Navigation.Main.ShowInfoButton(true);
	}

	private IEnumerator DelayHelpButton(float delay)
	{
		yield return new WaitForSeconds(delay);
		Navigation.Main.ShowHelpButton(true);
	}

	private void Update()
	{
		//Update functions of the clock
		HourHand.UpdateHand();
	}

	public void ClickedOK()
	{
		//Posibile to click again
		Navigation.Main.ShowHelpButton(true);

		int hour = Mathf.RoundToInt(HourHand.CurrentTime);
		//Logical but also compliant with multi-digits (A is 11-12)
		if(hour == _wantedTime || (_wantedTime > MAX_HOURS && hour + MAX_HOURS == _wantedTime))
		{
			//Correct, someone did a good job
			_wonRounds++;

			//Does the game continue or is it a win?
			Popup.CallbackFunction callBack;
			if(_wonRounds >= RoundsUntilWin)
				callBack = GameEnd;
			else
				callBack = NewRandomWantedTime;

			// The rounded hand time indexes the digits from 1, so an hour of 1 maps to index 0.
			// This assumes the rounded value lies within 1..MAX_HOURS.
			Vector2 position = DigitPosition.DigitLocalPositions[Mathf.RoundToInt(HourHand.CurrentTime)-1];
			Popup.Correct.transform.localPosition = new Vector3(position.x, position.y-32f);
			Popup.Correct.ShowPopup(0.5f + AudioSystem.PlaySound(AudioSystem.GetRandomCommendation()), callBack);
		}
		else
		{
			Vector2 position = DigitPosition.DigitLocalPositions[Mathf.RoundToInt(HourHand.CurrentTime)-1];
			Popup.Wrong.transform.localPosition = new Vector3(position.x, position.y-32f);

			AudioSystem.PlaySound("Certain");
			//Wrong, player will try again
			Popup.Wrong.ShowPopup(2f);
		}
	}
	
	public void ClickedTask()
	{
		// The sound key is built from the number, so a clip must exist for every hour, such as
		// "Time7".
		AudioSystem.PlaySound("Time" + _wantedTime);
	}

	#region Private Utils
	private void NewRandomWantedTime()
	{
		// Each wanted hour is drawn without replacement, so no hour repeats. This holds only while
		// RoundsUntilWin stays at or below MAX_HOURS.
		int index = Random.Range(0, _listOfNumbers.Count);
		_wantedTime = _listOfNumbers[index];
		_listOfNumbers.RemoveAt(index);

		//Update task
		TaskLabel.text = string.Format(LocalizationReader.Main.GetStringByKey("GAME_HOURSANDMINUTES_TIME"), _wantedTime);

		//Generate a random time for clockhands (may not exceed max, may not be the same as _wantedTime)
		int newHour = Random.Range(1, MAX_HOURS+1);

		//No recursive risk? Well if there's we go straight.
		if(newHour == _wantedTime)
		{
			// Adding 1..11 and wrapping by 12 always gives a different hour. For example, 12 + 5 =
			// 17, which wraps to 5.
			newHour += Random.Range(1, MAX_HOURS);

			//Cap them to re-loop
			if(newHour > MAX_HOURS)
				newHour -= MAX_HOURS;
		}

		HourHand.CurrentTime = newHour;
		HourHand.RefreshHand();
	}

	private void GameEnd()
	{
		AudioSystem.PlaySound(AudioSystem.GetRandomFinishForExercise(3));
		Popup.Congrats.ShowPopup(4f, null, Navigation.Main.ButtonHoursAndMinutes);
	}
	#endregion
}
