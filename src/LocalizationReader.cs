/*
 * Loads localized text and shares it through the static Main. Awake maps seven languages to
 * two-letter codes and reads the device language from Android's java.util.Locale, falling back to
 * English. It then parses a tab-separated table from Resources and fills every LocalizationLabel
 * in the scene. On resume, OnApplicationPause reloads scene 0 if the device language changed,
 * after AudioSystem.OnRestart so the clips reload too. The other accessors rely on Awake having
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationReader : MonoBehaviour
{
	/// <summary>
	/// Set to the most recent instance whose Awake ran.
	/// </summary>
	public static LocalizationReader Main;

	// mainly for debugging in the editor
	public bool DebugOverrideLanguage;
	public SystemLanguage DebugLanguage;

	private SystemLanguage _useLanguage;
	private LocalizationLabel[] _localizationLabels;
	private Dictionary<string, string> _textBodiesByPlaceholder;

	private Dictionary<SystemLanguage, string> _languageKeyBySystemLanguage;
	private string _languageKey;

	void Awake()
	{
		Main = this;

		// Only labels present when Awake runs are localized.
		_localizationLabels = FindObjectsOfType(typeof(LocalizationLabel)) as LocalizationLabel[];
		_textBodiesByPlaceholder = new Dictionary<string, string>();

		// Determine language key
		_languageKeyBySystemLanguage = new Dictionary<SystemLanguage, string>();
		_languageKeyBySystemLanguage.Add(SystemLanguage.German, "de");
		_languageKeyBySystemLanguage.Add(SystemLanguage.English, "en");
		_languageKeyBySystemLanguage.Add(SystemLanguage.French, "fr");
		_languageKeyBySystemLanguage.Add(SystemLanguage.Italian, "it");
		_languageKeyBySystemLanguage.Add(SystemLanguage.Spanish, "es");
		_languageKeyBySystemLanguage.Add(SystemLanguage.Portuguese, "pt");
		_languageKeyBySystemLanguage.Add(SystemLanguage.Russian, "ru");

		AndroidJavaClass androidLocaleClass = new AndroidJavaClass("java/util/Locale");
  		AndroidJavaObject androidDefaultLocale = androidLocaleClass.CallStatic<AndroidJavaObject>("getDefault");
  		_languageKey = androidDefaultLocale.Call<string>("getLanguage");

		// An unsupported device code falls back to "en".
		if (!_languageKeyBySystemLanguage.ContainsValue(_languageKey))
		{
			_languageKey = _languageKeyBySystemLanguage[SystemLanguage.English];
		}

		// Reverse lookup from code to language; e.g. "fr" gives French.
		_useLanguage = SystemLanguage.English;
		foreach (var entry in _languageKeyBySystemLanguage)
		{
			if (entry.Value == _languageKey)
			{
				_useLanguage = entry.Key;
			}
		}

		string localizationFileName = "Localization/localization";

		Object localizationFile = Resources.Load(localizationFileName);
		// Without the file the component disables itself, the dictionary stays empty, and
		// GetStringByKey returns its error text for every key.
		if (localizationFile == null)
		{
			Debug.LogError("[" + GetType().Name + "] ERROR: Unable to load localization file at '" + localizationFileName + "'! Aborting ...");
			this.enabled = false;
			return;
		}

		TextAsset textAsset = localizationFile as TextAsset;

		string body = textAsset.text;

		int localizationIndex = 0;

		// set index to seconds line start
		int indexLooker = body.IndexOf('\t', 0) + 1;
		// The index now points at the header's third cell. The loop below compares the first two
		// characters of each cell with the key and counts the language columns before it. E.g.
		// header "key\tx\ten\tde" with "de" gives localizationIndex 1.
		indexLooker = body.IndexOf('\t', indexLooker) + 1;
		// find the start of the lines with the languages
		for (; body.Substring(indexLooker, 2) != _languageKey; indexLooker = body.IndexOf('\t', indexLooker) + 1)
		{
			localizationIndex++;
		}

		// Each pass handles the next line after the header.
		while (true)
		{
			// go to next row
			indexLooker = body.IndexOf('\n', indexLooker) + 1;

			// IndexOf returns -1 when no newline is left, so the index becomes 0 and the loop
			// ends; a line break after the last row leaves the index at the end of the text.
			if (indexLooker <= 0 || indexLooker >= body.Length)
			{
				break;
			}

			// get placeholder
			string placeholder = body.Substring(indexLooker, body.IndexOf('\t', indexLooker) - indexLooker);

			// go to localized that the uses language
			for (int i = 0; i < 2 + localizationIndex; i++)
			{
				// Skipping 2 + localizationIndex tabs from the row start lands on the chosen
				// column; e.g. index 1 skips three tabs and reaches the fourth cell.
				indexLooker = body.IndexOf('\t', indexLooker) + 1;
			}

			// get string body
			string textBody = body.Substring(indexLooker,  body.IndexOf('\t', indexLooker) - indexLooker);
			// remove qoutation marks if available
			if (textBody.Length >= 2 && textBody[0] == '"' && textBody[textBody.Length - 1] == '"')
			{
				// The cell ends at the next tab. Outer quotes are stripped before doubled quotes
				// collapse, so "say ""hi""" becomes say "hi".
				textBody = textBody.Substring(1, textBody.Length - 2);
			}
			// normalize linebreaks
			textBody = textBody.Replace("\r", "\n");
			// remove doubled quation marks
			textBody = textBody.Replace("\"\"", "\"");

			// A placeholder repeated in the table makes Add throw.
			_textBodiesByPlaceholder.Add(placeholder, textBody);
		}

		// Labels whose placeholder is missing get a warning and keep their current text.
		for (int i = 0; i < _localizationLabels.Length; i++)
		{
			if (!_textBodiesByPlaceholder.ContainsKey(_localizationLabels[i].Placeholder))
			{
				Debug.LogWarning("[" + GetType().Name + "] WARNING: Key '" + _localizationLabels[i].Placeholder + "' doesn't exist in the localization file!", _localizationLabels[i]);
				continue;
			}

			_localizationLabels[i].ApplyLabel(_textBodiesByPlaceholder[_localizationLabels[i].Placeholder]);
		}
	}

	/// <summary>
	/// Compares the language in use with the device's current code, using the same English
	/// fallback; only a resume with a change reloads.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		AndroidJavaClass androidLocaleClass = new AndroidJavaClass("java/util/Locale");
  		AndroidJavaObject androidDefaultLocale = androidLocaleClass.CallStatic<AndroidJavaObject>("getDefault");
 		string languageKey = androidDefaultLocale.Call<string>("getLanguage");
		if (!_languageKeyBySystemLanguage.ContainsValue(languageKey))
		{
			languageKey = _languageKeyBySystemLanguage[SystemLanguage.English];
		}

		if (!pauseStatus && _languageKeyBySystemLanguage[_useLanguage] != languageKey)
		{
			AudioSystem.OnRestart();
			Application.LoadLevel(0);
		}
	}

	public string GetStringByKey(string key)
	{
		if (_textBodiesByPlaceholder.ContainsKey(key))
		{
			return _textBodiesByPlaceholder[key];
		}
		Debug.LogWarning("[" + GetType().Name + "] WARNING: Couldn't find localization key '" + key + "'!");
		// A missing key returns visible marker text instead of null.
		return "### ERROR ### (please report to a developer)";
	}

	public string GetLanguageKey(SystemLanguage lang)
	{
		// The indexer throws for any language outside the seven mapped in Awake.
		return _languageKeyBySystemLanguage[lang];
	}

	public SystemLanguage GetUsedLanguage()
	{
		return _useLanguage;
	}
}
