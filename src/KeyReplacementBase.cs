using UnityEngine;

/// <summary>
/// Base label-text rewriter; the default ignores its input and returns a fixed string.
/// </summary>
public abstract class KeyReplacementBase : MonoBehaviour {
	public virtual string ReplaceKeys(string textBody)
	{
		return "Made by Alex Sample";
	}
}
