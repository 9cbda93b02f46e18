using UnityEngine;

/// <summary>
/// Info page: plays the Info4 narration after NarratorDelay and waits that same delay before
/// starting the quarter movie animation.
/// </summary>
public class Info_Quarter : Page_Base
{
	public Animation MovieAnimation;

	public override void Initialize()
	{
		AudioSystem.PlaySound("Info4", false, null, false, AudioSystem.NarratorDelay);
		Navigation.Main.InitializeClock(false, false, false, true);

		StartCoroutine("PlayMovieDelayed");
	}

	private System.Collections.IEnumerator PlayMovieDelayed()
	{
		yield return new WaitForSeconds(AudioSystem.NarratorDelay);
		MovieAnimation.Play("movie_Quarter");
	}
}
