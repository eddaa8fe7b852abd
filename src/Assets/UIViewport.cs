using UnityEngine;

/// <summary>
/// Runs in edit mode as well, so the rect follows the corners while editing. RequireComponent
/// guarantees the Camera that Start caches.
/// </summary>
[AddComponentMenu("NGUI/UI/Viewport Camera"), ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Main camera controlling the target, if any.
    /// </summary>
    public Camera sourceCamera;

    /// <summary>
    /// Virtual 2D scene top-left corner, in world coordinates.
    /// </summary>
    public Transform topLeft;

    /// <summary>
    /// Virtual 2D scene bottom-right corner, in world coordinates.
    /// </summary>
    public Transform bottomRight;

    /// <summary>
    /// Virtual screen size when the camera is at its full size (when it's not targeting anything).
    /// </summary>
    public float fullSize = 1f;

    // Cached camera reference
    Camera mCam;

    /// <summary>
    /// Initialize the camera.
    /// </summary>

    void Start ()
	{
		mCam = camera;
		// Falls back to the camera tagged MainCamera when no source camera is assigned.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the target rectangle based on the specified corners.
	/// </summary>

    void LateUpdate()
    {
        // With either corner unassigned, the camera keeps its current rect and size.
        if (topLeft != null && bottomRight != null)
        {
            Vector2 topLeftV = sourceCamera.WorldToScreenPoint(topLeft.position),
                    bottomRightV = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Convert the rect from relative coordinates and pixels to relative coordinates and aspect-independent height
            Rect rect = new Rect(topLeftV.x / Screen.width, bottomRightV.y / Screen.height,
                (bottomRightV.x - topLeftV.x) / Screen.width, (topLeftV.y - bottomRightV.y) / Screen.height);

            // Adjust the full size cameras based on this rect and the specified virtual full size
            float fs = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            // Example: fullSize 1 and a rect half the screen tall give an orthographic size of
            // 0.5. World units per pixel then match the full-size view.
            if (mCam.orthographicSize != fs) mCam.orthographicSize = fs;
        }
    }
}
