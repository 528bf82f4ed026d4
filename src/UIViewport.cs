using UnityEngine;

/// <summary>
/// This script lets you link a camera to an ortho viewport square defined using 2 anchor points.
/// It works for both ortho and perspective cameras.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to determine the world space from which to construct the viewport.
	/// If not specified in the editor, it will default to the main camera.
	/// </summary>
	
	public Camera sourceCamera;
	
	/// <summary>
	/// Transforms defining the portion of the source camera's view used for this camera.
	/// </summary>
	
	public Transform topLeft;
	public Transform bottomRight;

	Camera mCam;

	/// <summary>
	/// Orthographic size of the camera when the viewport covers the full screen height.
	/// The camera's orthographic size is scaled by the viewport's height.
	/// </summary>

	public float fullSize = 1f;

	/// <summary>
	/// Initialize the camera.
	/// </summary>

	void Start ()
	{
		// RequireComponent guarantees this camera exists.
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's viewport rectangle.
	/// </summary>

	void LateUpdate ()
	{
		// Without both anchors, the camera keeps its last rect and size.
		if (topLeft != null && bottomRight != null)
		{
			// Screen coordinates are in pixels with y increasing upward, so topLeft has the larger
			// y.
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// On a 1000x500 screen, v0 (100,400) and v1 (600,100) give x 0.1, y 0.2, width 0.5,
			// height 0.6.
			Rect adjustedRect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			
			// Maintain the same aspect ratio. This way any font sizes and texture resolutions would appear the same regardless,
			// On iPad for example the root would not have readjusted itself as that information was hidden by the launch picture.
			float fullHeight = fullSize * adjustedRect.height;
			
			// Values are assigned only when they change, so the camera isn't rewritten every
			// frame.
			if (adjustedRect != mCam.rect) mCam.rect = adjustedRect;
			// With fullSize 1 and a height of 0.6, the orthographic size becomes 0.6.
			if (mCam.orthographicSize != fullHeight) mCam.orthographicSize = fullHeight;
		}
	}
}
