/*
 * Info page: plays the Info2 narration after NarratorDelay and waits the same delay before
 * starting the clock-parts movie animation.
 */
using UnityEngine;

public class Info_ClockParts : Page_Base
{
	public Animation MovieAnimation;

	public override void Initialize()
	{
		AudioSystem.PlaySound("Info2", false, null, false, AudioSystem.NarratorDelay);
		Navigation.Main.InitializeClock(false, false, false, true);

		StartCoroutine("PlayMovieDelayed");
	}

	private System.Collections.IEnumerator PlayMovieDelayed()
	{
		yield return new WaitForSeconds(AudioSystem.NarratorDelay);
		MovieAnimation.Play("movie_ClockParts");
	}
}
