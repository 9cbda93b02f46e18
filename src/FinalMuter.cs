/*
 * Mutes a given AudioSource after a delay, using a coroutine, and then destroys the GameObject
 * holding this component.
 */
using UnityEngine;
using System.Collections;

public class FinalMuter : MonoBehaviour
{
	public void FinalMute(AudioSource source, float delay)
	{
		StartCoroutine(FreakingFinallyMute(source, delay));
	}

	IEnumerator FreakingFinallyMute(AudioSource source, float delay)
	{
		yield return new WaitForSeconds(delay);

		source.mute = true;

		Destroy(this.gameObject);
	}
}
