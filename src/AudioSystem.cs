/*
 * Static audio service shared by every page. LoadAllSoundAssets fills a name-to-clip dictionary
 * from four Resources folders: clock, button and music sounds plus one folder named after the
 * current language key. InitializeSounds builds a pool of three AudioSources under the object
 * tagged "AudioSources" and loads the clips if they are not loaded yet. PlaySound picks a pool
 * source and returns the clip length, which callers use to time popups and coroutines. The pool
 * and the dictionary must exist before PlaySound, StopSound or SetMuted run. OnRestart clears the
 * loaded flag so the next InitializeSounds reloads clips for the new language.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioSystem : MonoBehaviour
{
	/// <summary>
	/// Seconds that pages pass as the narration delay and also wait before starting their
	/// animations.
	/// </summary>
	public static float NarratorDelay = 1f;

	static readonly int AMOUNT_AUDIOSOURCES = 3;

	/// <summary>
	/// Set once the clips are in the dictionary; OnRestart clears it so a later InitializeSounds
	/// loads them again.
	/// </summary>
	static bool _allAssetsLoaded;
	/// <summary>
	/// Kept so that sources created by a later InitializeSounds start with the current mute state.
	/// </summary>
	static bool _muted;

	static AudioSource[] _audioSources;
	static Transform _audioSourcesRoot;

	static Dictionary<string, AudioClip> _soundClipsByName;

	/// <summary>
	/// Records which object started each pool source, so StopSound can find that source again.
	/// </summary>
	static Dictionary<AudioSource, Object> _callerReferenceByAudioSource;

	public static void LoadAllSoundAssets()
	{
		List<string> finalSoundResourcePath = new List<string>();

		_soundClipsByName = new Dictionary<string, AudioClip>();

		finalSoundResourcePath.Add("Sound/ClockSounds");
		finalSoundResourcePath.Add("Sound/ButtonSounds");
		finalSoundResourcePath.Add("Sound/Music");

		// The language folder is "Sound/" plus the key, e.g. key "de" gives "Sound/de".
		string languageKey = LocalizationReader.Main.GetLanguageKey(LocalizationReader.Main.GetUsedLanguage());
		finalSoundResourcePath.Add("Sound/" + languageKey);

		foreach (string soundResourcePath in finalSoundResourcePath)
		{
			Object[] clips = Resources.LoadAll(soundResourcePath);
			// An empty folder only logs a warning; the remaining folders still load.
			if (clips.Length <= 0)
			{
				Debug.LogWarning("[AudioSystem] WARNING: Couldn't load audio clips from '" + soundResourcePath + "'!");
			}

			// The foreach casts each loaded object to AudioClip, and Add throws if a clip name
			// repeats across any of the folders.
			foreach (AudioClip clip in clips)
			{
				_soundClipsByName.Add(clip.name, clip);
			}
		}

		_allAssetsLoaded = true;
	}

	public static void InitializeSounds()
	{
		// setup audio pool
		_audioSourcesRoot = GameObject.FindGameObjectWithTag("AudioSources").transform;
		// The pool has a fixed size; each call creates new GameObjects and replaces both the array
		// and the owner map.
		GameObject[] gameObjects = new GameObject[AMOUNT_AUDIOSOURCES];
		_audioSources = new AudioSource[AMOUNT_AUDIOSOURCES];
		_callerReferenceByAudioSource = new Dictionary<AudioSource, Object>(AMOUNT_AUDIOSOURCES);
		for (int i = 0; i < AMOUNT_AUDIOSOURCES; i++)
		{
			gameObjects[i] = new GameObject("generic_audio_source_" + i);
			gameObjects[i].transform.parent = _audioSourcesRoot;
			_audioSources[i] = gameObjects[i].AddComponent<AudioSource>();
			_audioSources[i].playOnAwake = false;
			_callerReferenceByAudioSource.Add(_audioSources[i], null);
			_audioSources[i].mute = _muted;
		}

		// import audio files from resource folder
		if (!_allAssetsLoaded)
		{
			// Clips load only on the first initialization or after OnRestart.
			LoadAllSoundAssets();
		}
	}

	public static void OnRestart()
	{
		_allAssetsLoaded = false;
	}

	public static float PlaySound(string clipName)
	{
		return PlaySound(clipName, false, null);
	}

	public static float PlaySound(string clipName, bool looping, Object callerReference, bool dontStopSounds = false, float delay = 0f)
	{
		// An unknown name logs a warning and returns 0, so any wait a caller derives from the
		// result drops to zero.
		if (!_soundClipsByName.ContainsKey(clipName))
		{
			Debug.LogWarning("[AudioSystem] WARNING: Sound '" + clipName + "' not found! Language: " + LocalizationReader.Main.GetLanguageKey(LocalizationReader.Main.GetUsedLanguage()));
			return 0;
		}

		AudioClip clip = _soundClipsByName[clipName];

		// Starts from an idle source, but the loop below swaps in any source that already holds
		// this clip. Only when no source matches does the idle source get the clip, at the last
		// index.
		AudioSource source = GetAvailableAudioSource();

		// if source contains sound, play again
		for (int i = 0; i < _audioSources.Length; i++)
		{
			if (_audioSources[i].clip == clip)
			{
				source = _audioSources[i];
				break;
			}

			if (i >= _audioSources.Length - 1)
			{
				source.clip = clip;
			}
		}

		// A normal one-shot sound stops every source, including the chosen one, before it starts;
		// looping sounds and dontStopSounds skip this.
		if (!looping && !dontStopSounds)
		{
			StopAllSounds();
		}

		if (_callerReferenceByAudioSource[source] != callerReference)
		{
			_callerReferenceByAudioSource[source] = callerReference;
		}

		if (source.loop != looping)
		{
			source.loop = looping;
		}

		// A non-zero delay is scheduled in seconds through PlayDelayed.
		if (delay == 0f)
		{
			source.Play();
		}
		else
		{
			source.PlayDelayed(delay);
		}

		// The returned length does not include the delay, so callers add the delay themselves.
		return clip.length;
	}

	public static void StopSound(Object callerReference)
	{
		// Only the first source owned by callerReference is stopped; its owner entry stays in
		// place.
		foreach (KeyValuePair<AudioSource, Object> kvp in _callerReferenceByAudioSource)
		{
			if (kvp.Value == callerReference)
			{
				StopSource(kvp.Key);
				return;
			}
		}

		Debug.LogWarning("[AudioSystem] WARNING: Couldn't find audio source with reference '" + callerReference.name + "'!");
	}

	public static void StopAllSounds()
	{
		for (int i = 0; i < AMOUNT_AUDIOSOURCES; i++)
		{
			StopSource(_audioSources[i]);
		}
	}

	/// <summary>
	/// Random.Range with integers excludes the maximum, so this yields "Commendation1" to
	/// "Commendation12".
	/// </summary>
	public static string GetRandomCommendation()
	{
		return "Commendation" + Random.Range(1, 13);
	}

	/// <summary>
	/// Gives suffix 1 or 2; e.g. exercise 5 gives "Exercise5Finished1" or "Exercise5Finished2".
	/// </summary>
	public static string GetRandomFinishForExercise(int exercise)
	{
		return "Exercise" + exercise + "Finished" + Random.Range(1, 3);
	}

	public static void SetMuted(bool muted)
	{
		if (!muted)
		{
			_muted = false;
			foreach (AudioSource source in _audioSources)
			{
				source.mute = false;
			}
		}
		else
		{
			// Muting first plays "Button-Bong" on a free source and mutes every other source.
			// FinalMuter then mutes the bong source once the clip length has passed.
			AudioSource muteSound = GetAvailableAudioSource();
			muteSound.clip = _soundClipsByName["Button-Bong"];
			muteSound.loop = false;
			muteSound.Play();

			_muted = muted;
			foreach (AudioSource source in _audioSources)
			{
				if (source == muteSound)
				{
					continue;
				}

				source.mute = muted;
			}

			GameObject go = new GameObject();
			go.name = "_muteDelay";
			FinalMuter muter = go.AddComponent<FinalMuter>();

			muter.FinalMute(muteSound, _soundClipsByName["Button-Bong"].length);
		}
	}

	/// <summary>
	/// An unknown name falls back to the "Click" clip rather than returning null.
	/// </summary>
	public static AudioClip GetSoundClipByName(string name)
	{
		if (_soundClipsByName.ContainsKey(name))
		{
			return _soundClipsByName[name];
		}
		Debug.LogWarning("[AudioSystem] WARNING: Sound '" + name + "' not found! Language: " + LocalizationReader.Main.GetLanguageKey(LocalizationReader.Main.GetUsedLanguage()));
		return _soundClipsByName["Click"]; // 0 length click
	}

	static void StopSource(AudioSource source)
	{
		source.Stop();
	}

	/// <summary>
	/// Returns the first idle source. If all three are busy, it returns the one with the shortest
	/// clip; e.g. lengths 3, 1.5 and 4 pick the second.
	/// </summary>
	static AudioSource GetAvailableAudioSource()
	{
		for (int i = 0; i < AMOUNT_AUDIOSOURCES; i++)
		{
			if (!_audioSources[i].isPlaying)
			{
				return _audioSources[i];
			}
		}

		Debug.LogWarning("All AudioSources are playing, using AudioSource with shortest clip!");
		float shortestClip = float.MaxValue;
		AudioSource shortestClipSource = _audioSources[0];
		for (int i = 0; i < AMOUNT_AUDIOSOURCES; i++)
		{
			if (_audioSources[i].clip.length < shortestClip)
			{
				shortestClip = _audioSources[i].clip.length;
				shortestClipSource = _audioSources[i];
			}
		}

		return shortestClipSource;
	}
}
