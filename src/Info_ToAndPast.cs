/*
 * Info page: plays the Info5 narration after NarratorDelay and calls UIWidget.SetAlphaFix(true).
 * It then waits the narration delay before starting the to-and-past movie animation.
 */
using UnityEngine;

public class Info_ToAndPast : Page_Base
{
	public Animation MovieAnimation;

	public override void Initialize()
	{
		AudioSystem.PlaySound("Info5", false, null, false, AudioSystem.NarratorDelay);
		UIWidget.SetAlphaFix(true);
		Navigation.Main.InitializeClock(false, false, false, true);

		// delay animation, otherwise narration delay doesn't apply
		StartCoroutine("PlayMovieDelayed");
	}

	private System.Collections.IEnumerator PlayMovieDelayed()
	{
		yield return new WaitForSeconds(AudioSystem.NarratorDelay);
		MovieAnimation.Play("movie_ToAndPast");
	}
}
