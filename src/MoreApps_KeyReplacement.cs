/*
 * Inserts the localized START_MOREAPPS_ANDROID string into the text's {0} slot.
 */
using UnityEngine;

public class MoreApps_KeyReplacement : KeyReplacementBase
{
	public override string ReplaceKeys(string textBody)
	{
		return string.Format(textBody, LocalizationReader.Main.GetStringByKey("START_MOREAPPS_ANDROID"));
	}
}
