// Stand-in for NGUI 3.x (the UI toolkit), containers: UIPanel, UIScrollView, UIDragScrollView, SpringPanel, UIGrid, NGUITools.
// Only the members this project's scripts use. Values are kept; SpringPanel and UIGrid really move their objects as frames pass.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	Vector4 mClipRegion = Vector4.zero;
	Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	// Clip rectangle: x, y = centre, z, w = size.
	public Vector4 baseClipRegion { get { return mClipRegion; } set { mClipRegion = value; } }

	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	// The clip rectangle moved by the clip offset.
	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRegion.x + mClipOffset.x, mClipRegion.y + mClipOffset.y, mClipRegion.z, mClipRegion.w); }
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;

	// Brings the scroll bars in line with the content; this stand-in has no scroll bars, so there is nothing to do.
	public void UpdatePosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

// Springs a panel's object to a local position, moving the panel's clip offset the other way so the view scrolls.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		float dt = NGUIRealTime.deltaTime;
		Vector3 before = transform.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * dt);
		Vector3 after = before + (target - before) * k;
		bool done = (target - after).magnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			panel.clipOffset = new Vector2(co.x - (after.x - before.x), co.y - (after.y - before.y));
		}
		if (done) enabled = false;
	}
}

// Lays its active children out in cells, left to right then top to bottom (maxPerLine per row; 0 = one row).
public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool hideInactive = true;

	bool mReposition;

	// Asks for a Reposition at the grid's next Update.
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); }

	void Update() { if (mReposition) Reposition(); }

	public void Reposition()
	{
		mReposition = false;
		Transform t = transform;
		int i = 0;
		for (int c = 0; c < t.childCount; c++)
		{
			Transform child = t.GetChild(c);
			if (hideInactive && !child.gameObject.active) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			i++;
		}
	}

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
		mReposition = true;
	}

	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform) return false;
		t.parent = null;
		Reposition();
		return true;
	}
}

public static class NGUITools
{
	// Activates go; when none of its children is active, its children are activated too (all the way down).
	// Deactivating only deactivates go.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
		if (state) ActivateChildren(go.transform);
	}

	static void ActivateChildren(Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.active) return;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			child.gameObject.SetActive(true);
			ActivateChildren(child);
		}
	}
}
