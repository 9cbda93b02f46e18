using UnityEngine;

/// <summary>
/// A page that Navigation opens: Initialize runs one frame after the page is shown, OnExit when
/// it is left, OnContinue when a popup page over it closes.
/// </summary>
public class Page_Base : MonoBehaviour
{
	public virtual void Initialize()
	{
	}

	public virtual void OnExit()
	{
	}

	public virtual void OnContinue()
	{
	}
}
