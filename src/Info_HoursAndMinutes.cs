using UnityEngine;

/// <summary>
/// Info page: plays the Info3 narration after NarratorDelay and waits that same delay before
/// starting the hours-and-minutes movie animation.
/// </summary>
public class Info_HoursAndMinutes : Page_Base
{
	public Animation MovieAnimation;

	public override void Initialize()
	{
		AudioSystem.PlaySound("Info3", false, null, false, AudioSystem.NarratorDelay);
		Navigation.Main.InitializeClock(false, false, false, true);

		StartCoroutine("PlayMovieDelayed");
	}

	private System.Collections.IEnumerator PlayMovieDelayed() {
		yield return new WaitForSeconds(AudioSystem.NarratorDelay);
		MovieAnimation.Play("movie_HoursAndMinutes");
	}
}
