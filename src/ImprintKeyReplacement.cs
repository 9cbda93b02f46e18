/*
 * Fills the text's {0} placeholder with a fixed app version string.
 */
using UnityEngine;

public class ImprintKeyReplacement : KeyReplacementBase
{
	public override string ReplaceKeys(string textBody)
	{
		string appVersion = "1.1";

		return string.Format(textBody, appVersion);
	}
}
