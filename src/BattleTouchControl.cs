/*
 * Connects FingerGestures events to this component. Handlers are subscribed in OnEnable and
 * removed in OnDisable, so they fire only while the component is enabled. Finger down, drag move
 * and up forward the screen position as a Vector3 to touchDown, touchDrag and touchUp. All other
 * gestures are received and ignored, and those three touch methods currently have empty bodies.
 */
using UnityEngine;


public class BattleTouchControl : MonoBehaviour
{

	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
		FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
		FingerGestures.OnFingerTap += OnFingerTap;

		FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary += OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd += OnFingerStationaryEnd;

		FingerGestures.OnFingerLongPress += OnFingerLongPress;
	}

	void OnDisable()
	{
		// Each += in OnEnable has a matching -= here. A handler left subscribed would keep the
		// events holding this component after it is disabled or destroyed.
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
		FingerGestures.OnFingerTap -= OnFingerTap;

		FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary -= OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd -= OnFingerStationaryEnd;

		FingerGestures.OnFingerLongPress -= OnFingerLongPress;
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		// The Vector2 converts implicitly to a Vector3 with z = 0.
		Vector3 pos = fingerPos;
		touchDown(pos);
	}
	

	
	void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
		Vector3 pos = fingerPos;
	
		touchUp(pos);
		
	}


	void OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
	}
	
	void OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	void OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{

		Vector3 pos=fingerPos;
	
		touchDrag(pos);
	}
	
	void OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	
	{
		
	}
	
	void OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount )
	{

	}

	void OnFingerStationaryBegin( int fingerIndex, Vector2 fingerPos )
	{
	}

	void OnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{

	}

	void OnFingerStationaryEnd( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{

	}

	void OnFingerLongPress( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	/// <summary>
	/// Converts a screen point to world space at this object's depth from the main camera: with the
	/// camera at z -10 and the object at z 0, the depth is 10.
	/// </summary>
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( this.transform.position.z - cam.transform.position.z ) ) );
	}

	
	
	public void touchDown(Vector3 pos)
	{
		
		

	}

	public void touchDrag(Vector3 pos)
	{
	
		
	}

	public void touchUp(Vector3 pos)
	{
	}
	
	
	
	private void adjustScreenVector3(ref Vector3 pos)
	{
		
		// Rescales a screen position to the standard design resolution: x 540 on a 1080-pixel-wide
		// screen becomes half of STANDARD_SCREEN_WIDTH, and y is scaled the same way by height.
		pos.x=pos.x/Screen.width*Doodle.DConsts.STANDARD_SCREEN_WIDTH;
		pos.y=pos.y/Screen.height*Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
	}

}
