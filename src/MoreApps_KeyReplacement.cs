using UnityEngine;

/// <summary>
/// Puts the platform's localized more-apps text into slot {0}.
/// </summary>
public class MoreApps_KeyReplacement : KeyReplacementBase
{
	public override string ReplaceKeys(string textBody)
	{
		string extended;

		extended = LocalizationReader.Main.GetStringByKey("START_MOREAPPS_ANDROID");

		return string.Format(textBody, extended);
	}
}
