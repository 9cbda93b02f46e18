using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes the UITexture on its GameObject, then gives it its own colour back and removes itself.
/// </summary>
public class TextureFlash : MonoBehaviour
{
	/// <summary>
	/// The texture switches to color and back, times times, speed switches a second.
	/// </summary>
	public void StartFlashing(int times, float speed, Color color)
	{
		StartCoroutine(Flash(times, speed, color));
	}

	IEnumerator Flash(int times, float speed, Color color)
	{
		UITexture texture = GetComponent<UITexture>();
		Color ownColor = texture.color;

		for (int i = 0; i < times * 2; i++)
		{
			texture.color = i % 2 == 0 ? color : ownColor;
			yield return new WaitForSeconds(1f / speed);
		}

		texture.color = ownColor;
		Destroy(this);
	}
}
