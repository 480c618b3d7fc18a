// Stand-in for FingerGestures (touch gesture library): the static events, their delegate types and SwipeDirection
// that this project's scripts subscribe to. No device is read here, so nothing raises them.
using UnityEngine;

public abstract class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerStationaryBeginEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerStationaryEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void FingerStationaryEndEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void FingerLongPressEventHandler(int fingerIndex, Vector2 fingerPos);

#pragma warning disable 67 // never raised: no device
	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerStationaryBeginEventHandler OnFingerStationaryBegin;
	public static event FingerStationaryEventHandler OnFingerStationary;
	public static event FingerStationaryEndEventHandler OnFingerStationaryEnd;
	public static event FingerLongPressEventHandler OnFingerLongPress;
#pragma warning restore 67
}
