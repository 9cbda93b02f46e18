// Stand-in for the NGUI add-on's widgets and buttons: not NGUI's code. Nothing is drawn; the
// state that the scripts set and read (text, colour, alpha, size, button state) is kept.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public static bool alphaFix;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public static void SetAlphaFix(bool on)
	{
		alphaFix = on;
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>
	/// The widget's box in its own space, around its centre.
	/// </summary>
	public Bounds CalculateBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(width, height, 0));
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled
	}

	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public State state;

	public void SetState(State state, bool instant)
	{
		this.state = state;
	}
}

public class UIButton : UIButtonColor
{
}

/// <summary>
/// Nothing scrolls here, so there is no position to reset.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}

public static class NGUITools
{
	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
