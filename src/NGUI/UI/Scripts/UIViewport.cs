using UnityEngine;

/// <summary>
/// Viewport camera simplifies scene navigation by matching one of the cameras to another camera's
/// viewport. You can make your ortho camera's viewport to match that perspective camera's, for example.
/// The same concept works for non-ortho cameras as well as ortho-to-ortho. Here, we match an orthographic
/// camera (ourselves) to a perspective camera ('sourceCamera').
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;			// Camera whose viewport we want to match
	public Transform topLeft;			// Top-left corner of the source camera when it's an orthographic camera
	public Transform bottomRight;		// Bottom-right corner of the source camera when it's an orthographic camera
	public float fullSize = 1f;			// 'fullSize' value set on the camera when the source camera is at full scale.

	Camera mCam;

	/// <summary>
	/// Cache the used camera component.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Adjust the camera's orthographic size based on the specified anchors.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 sp0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 sp1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			Rect rect = new Rect(sp0.x / Screen.width, sp1.y / Screen.height,
				(sp1.x - sp0.x) / Screen.width, (sp0.y - sp1.y) / Screen.height);
			
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
