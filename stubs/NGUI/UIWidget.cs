// Stand-in for NGUI's widgets UIRect, UIWidget, UILabel, UISprite, UITexture (outside library, replacement written from their callers): they hold what the game sets.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public virtual int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public virtual Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

	public override string ToString() { return mText; }
}

// What NGUI keeps per sprite in an atlas; here only the size, taken from the sprite widget (no atlas is loaded).
public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	public UISpriteData GetAtlasSprite()
	{
		return new UISpriteData { name = mSpriteName, width = mWidth, height = mHeight };
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
