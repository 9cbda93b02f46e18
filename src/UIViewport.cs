using UnityEngine;

/// <summary>
/// Another Unity add-on: Viewport Camera.
/// In a nutshell this works as a multi-camera setup controller. Attach this script to a camera rendering a UI,
/// assign another camera that should be considered its coordinate system, assign 2 anchors, done.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Size of the orthographic camera at the time when the anchors are at extreme points.
	/// </summary>
	
	public float fullSize = 1f;

	/// <summary>
	/// The camera used as the size controller.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left and bottom-right anchors for the camera's viewport rectangle.
	/// </summary>

	public Transform topLeft, bottomRight;

	Camera mCam;

	/// <summary>
	/// Cache the camera and find the source camera is it's not on the same game object.
	/// </summary>
	
	void Start ()
	{
		mCam = GetComponent<Camera>();

		// If no source camera is assigned, the main camera is used; LateUpdate relies on this
		// being non-null.
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	/// <summary>
	/// Update the camera's rectangle and size.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen points are divided by the screen size to get the 0..1 viewport rect.
			// Bottom-right gives the y origin because screen y grows upward, so height is v0.y -
			// v1.y.
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			// Orthographic size scales with the rect height, so at a full-height rect the size
			// equals fullSize, and at half height it is half of fullSize.
			float val = fullSize * rect.height;

			// Values are only assigned when they differ, so unchanged frames leave the camera
			// untouched.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != val) mCam.orthographicSize = val;
		}
	}
}
