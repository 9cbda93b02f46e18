using UnityEngine;
using System.Collections;

/// <summary>
/// The Congrats, Correct and Wrong popups; each popup object says in the scene which one it is.
/// </summary>
public class Popup : MonoBehaviour
{
	public delegate void CallbackFunction();

	public enum PopupType
	{
		Congrats,
		Correct,
		Wrong
	}

	public static Popup Congrats;
	public static Popup Correct;
	public static Popup Wrong;

	public PopupType Type;

	void Awake()
	{
		switch (Type)
		{
			case PopupType.Congrats:
				Congrats = this;
				break;
			case PopupType.Correct:
				Correct = this;
				break;
			case PopupType.Wrong:
				Wrong = this;
				break;
		}

		// Hidden until shown.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// After duration seconds the popup is hidden and callback runs, then pageCallback, which may
	/// change the page, last.
	/// </summary>
	public void ShowPopup(float duration, CallbackFunction callback = null, CallbackFunction pageCallback = null)
	{
		gameObject.SetActive(true);
		StartCoroutine(HideAfter(duration, callback, pageCallback));
	}

	IEnumerator HideAfter(float duration, CallbackFunction callback, CallbackFunction pageCallback)
	{
		yield return new WaitForSeconds(duration);

		gameObject.SetActive(false);

		if (callback != null)
			callback();

		if (pageCallback != null)
			pageCallback();
	}
}
