/*
 * Sets up a mode's title UI. Awake caches the child textures and the first child label, and pairs
 * each entry in Keys with the Colors entry at the same index. ApplyLabel sets the localized text
 * for a key and tints the textures and the start button with that key's color. ApplyHelpLabel
 * fills the help title and body for a page type, then resets the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModeInfo : MonoBehaviour
{
	public string[] Keys;
	public Color[] Colors;

	public LocalizationReader LocaReader;
	public UILabel LabelHelpTitle;
	public UILabel LabelHelpBody;
    public UIScrollView BodyScrollView;
	public UIButton StartScreenButton;

	private UITexture[] _textures;
	private UILabel _label;
	private Dictionary<string, Color> _colorsByKey;

	void Awake()
	{
		_textures = GetComponentsInChildren<UITexture>();
		_label = GetComponentInChildren<UILabel>();

		// Keys and Colors are parallel; Colors must be at least as long, and a repeated key makes
		// Add throw.
		_colorsByKey = new Dictionary<string, Color>(Keys.Length);
		for (int i = 0; i < Keys.Length; i++)
		{
			_colorsByKey.Add(Keys[i], Colors[i]);
		}
	}

	public void ApplyLabel(string key)
	{
		_label.text = LocaReader.GetStringByKey(key);
		foreach (var texture in _textures)
		{
			// An unknown key throws at this indexer, after the label text has already been set.
			texture.color = _colorsByKey[key];
		}

		StartScreenButton.defaultColor = _colorsByKey[key];
		StartScreenButton.hover = _colorsByKey[key];
		StartScreenButton.pressed = _colorsByKey[key];
	}

	public void ApplyHelpLabel(int pageType)
	{
		// Page types 0 to 4 are home, clock parts, hours and minutes, quarter, and to-and-past.
		// Any other value only warns, but the scroll view is still reset.
		switch (pageType)
		{
			case 0:
				LabelHelpTitle.text = LocaReader.GetStringByKey("HELP_HOME_TITLE");
				LabelHelpBody.text = LocaReader.GetStringByKey("HELP_HOME_BODY");
				break;
			case 1:
				LabelHelpTitle.text = LocaReader.GetStringByKey("HELP_CLOCKPARTS_TITLE");
				LabelHelpBody.text = LocaReader.GetStringByKey("HELP_CLOCKPARTS_BODY");
				break;
			case 2:
				LabelHelpTitle.text = LocaReader.GetStringByKey("HELP_HOURSANDMINUTES_TITLE");
				LabelHelpBody.text = LocaReader.GetStringByKey("HELP_HOURSANDMINUTES_BODY");
				break;
			case 3:
				LabelHelpTitle.text = LocaReader.GetStringByKey("HELP_QUARTER_TITLE");
				LabelHelpBody.text = LocaReader.GetStringByKey("HELP_QUARTER_BODY");
				break;
			case 4:
				LabelHelpTitle.text = LocaReader.GetStringByKey("HELP_TOANDPAST_TITLE");
				LabelHelpBody.text = LocaReader.GetStringByKey("HELP_TOANDPAST_BODY");
				break;
			default:
				Debug.LogWarning("[" + GetType().Name + "] WARNING: Can't find pageType " + pageType + "!");
				break;
		}

        BodyScrollView.ResetPosition();
	}
}
