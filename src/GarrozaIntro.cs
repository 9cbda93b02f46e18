using UnityEngine;

public class GarrozaIntro : MonoBehaviour
{
	/// <summary>
	/// The small delay matters, or the intro movie is skipped.
	/// </summary>
	void Start()
	{
		// small delay is important, otherwise intro is skipped
		Invoke("PlayIntro", 0.1f);
	}

	void PlayIntro()
	{
		// Assumes a scene object named "page_StartScreen" with a Default_Splash component on it.
		Handheld.PlayFullScreenMovie("PeltaLio_Learn_480.mp4", Color.white, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);

		GameObject.Find("page_StartScreen").GetComponent<Default_Splash>().enabled = true;
	}
}
