// Stand-in for NGUI 3.x (the UI toolkit), input side: UIEventListener, UICamera (current touch), UIWidgetContainer, UIButtonColor, UIButton.
// No device feeds it: a host or a test raises events by calling the listener's delegates,
// e.g. UIEventListener.Get(go).onClick(go), after setting UICamera.currentTouch when a position is needed.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	// The one listener on go, added when missing.
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	// The touch being processed while an event is raised (set by whoever raises it).
	public static MouseOrTouch currentTouch;
}

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { mState = value; OnStateChanged(); }
	}

	protected virtual void OnStateChanged() { }
}

public class UIButton : UIButtonColor
{
	string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set { mNormalSprite = value; if (state == State.Normal) OnStateChanged(); }
	}

	// Shows the sprite named for the current state on this object's UISprite (when such a name is set).
	protected override void OnStateChanged()
	{
		string name = mNormalSprite;
		if (state == State.Hover) name = hoverSprite;
		else if (state == State.Pressed) name = pressedSprite;
		else if (state == State.Disabled) name = disabledSprite;
		if (string.IsNullOrEmpty(name)) return;
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = name;
	}
}
