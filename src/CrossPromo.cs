using UnityEngine;

/// <summary>
/// Only the first instance lives on across scenes; copies from reloaded scenes destroy themselves.
/// </summary>
public class CrossPromo : MonoBehaviour {

	static bool initialized = false;

	void Start()
	{
		
		if (initialized)
		{
			Destroy(this.gameObject);
			return;
		}

		initialized = true;

		DontDestroyOnLoad(this);

	    //Call Speical OnApplicationPause here because Awake/ Start of the Script is called after the OS called this method for the first time :-(
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			OnApplicationPause(false);


	}

	void OnApplicationPause(bool pause)
	{
		RenmeRia.ElvoTra.AppID = "YOUR_APP_ID";
		RenmeRia.ElvoTra.NotifyAboutAppStart(pause);
	}
}
