using UnityEngine;

/// <summary>
/// Simple script for a viewport-camera that uses two points, one top left and one bottom right,
/// in source camera space. While the top left point is active the camera renders into the area between them;
/// while it is inactive the camera is disabled.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera used for the viewport. Optional. If none is specified then Camera.main is used.
	/// </summary>
	public Camera sourceCamera;

	/// <summary>
	/// Transform in Source Camera space that represents the top left point of the viewport camera.
	/// </summary>
	public Transform topLeft;

	/// <summary>
	/// Transform in Source Camera space that represents the bottom right point of the viewport camera.
	/// </summary>
	public Transform bottomRight;

	/// <summary>
	/// Orthographic size of the camera when the viewport covers the full screen height.
	/// </summary>
	public float fullSize = 1.0f;

	Camera mCam;

	void Start ()
	{
		// Cache the camera
		mCam = GetComponent<Camera>();

		// The fallback is resolved once, at Start, and is not re-checked each frame.
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// LateUpdate runs after Update, so the points' final positions for this frame are used.
	/// </summary>
	void LateUpdate ()
	{
		// If both points are set, work with the viewport, otherwise don't.
		if (topLeft != null && bottomRight != null)
		{
			// If the top left point is disabled, the camera is disabled as well.
			// have to check this every time or else it'll break
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Work out and cache values first so no need for calculating twice, though gains can be insignificant
				Vector3 tL = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 bR = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Calculate and cache the values
				Rect newRect = new Rect(tL.x / Screen.width, bR.y / Screen.height, (bR.x - tL.x) / Screen.width, (tL.y - bR.y) / Screen.height);
				// The rect is in 0–1 viewport units with its origin at bottom left. On a 1000x800
				// screen, tL=(100,600) and bR=(500,200) give rect (0.1, 0.25, 0.4, 0.5) and size
				// fullSize*0.5.
				float newSize = fullSize * newRect.height;
                

				// If the new rect is different then assign this
				if (newRect != mCam.rect)
					mCam.rect = newRect;

				// if the new size is different then assign this 
				if (mCam.orthographicSize != newSize)
					mCam.orthographicSize = newSize;

				// Make sure the camera is active
				mCam.enabled = true;
			}
			else
			{
				// Disable the camera, less render and no flow on effects from NGUI.
				mCam.enabled = false;
            }
        }
    }
}
