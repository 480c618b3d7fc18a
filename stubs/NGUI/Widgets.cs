// Stand-in for NGUI 3.x (the UI toolkit), widgets: UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas.
// Only the members this project's scripts use; they keep what is set (nothing is drawn here).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	int mDepth;
	int mWidth = 100;
	int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Would resize the widget to its art's pixel size; there is no art here, so the size is left as it is.
	public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UISprite : UIBasicSprite
{
	string mSpriteName;
	public UIAtlas atlas { get; set; }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIAtlas : MonoBehaviour
{
}
