/*
 * Sets its UILabel text, first passing it through any KeyReplacementBase on the same object;
 * LocalizationReader supplies the text for Placeholder.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizationLabel : MonoBehaviour
{
	public string Placeholder;

	public void ApplyLabel(string label)
	{
		KeyReplacementBase keyReplacement = GetComponent<KeyReplacementBase>();
		if (keyReplacement != null)
		{
			label = keyReplacement.ReplaceKeys(label);
		}

		GetComponent<UILabel>().text = label;
	}
}
