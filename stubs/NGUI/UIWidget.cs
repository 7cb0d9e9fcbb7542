// Stand-in for NGUI's drawn elements: UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas, UIFont,
// UISpriteData, UIWidgetContainer and NGUIText's enums. Nothing is drawn; each keeps the state its callers set and read.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Base of everything NGUI places in a panel: a cached transform and an alpha.</summary>
public class UIRect : MonoBehaviour
{
	[SerializeField] float mRectAlpha = 1f;

	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }

	public virtual float alpha { get { return mRectAlpha; } set { mRectAlpha = value; } }
}

/// <summary>Base of the interactive containers (buttons, toggles, grids...).</summary>
public class UIWidgetContainer : MonoBehaviour { }

/// <summary>A rectangle with a colour, depth, size and pivot.</summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int width { get { return mWidth; } set { mWidth = Math.Max(value, minWidth); OnSizeChanged(); } }
	public int height { get { return mHeight; } set { mHeight = Math.Max(value, minHeight); OnSizeChanged(); } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public void SetDimensions(int w, int h)
	{
		mWidth = Math.Max(w, minWidth);
		mHeight = Math.Max(h, minHeight);
		OnSizeChanged();
	}

	protected virtual void OnSizeChanged() { }

	/// <summary>The panel this widget is drawn by: the nearest UIPanel up the hierarchy.</summary>
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	/// <summary>Corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = NGUIMath.GetPivotOffset(mPivot);
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	/// <summary>The corners in world space.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++)
				c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	/// <summary>Snaps the position to whole units (art-sized widgets also take their art's size).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		p.x = Mathf.Round(p.x);
		p.y = Mathf.Round(p.y);
		p.z = Mathf.Round(p.z);
		transform.localPosition = p;
	}
}

/// <summary>Base of the sprite-like widgets: fill and flip settings.</summary>
public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert;

	public Type type { get { return mType; } set { mType = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	/// <summary>How much of a Filled sprite shows, 0..1.</summary>
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
}

/// <summary>One sprite of an atlas: its name and size.</summary>
[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

/// <summary>A set of named sprites (their pixels are not loaded here).</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value ?? new List<UISpriteData>(); } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		foreach (UISpriteData s in mSprites)
			if (s != null && s.name == name)
				return s;
		return null;
	}
}

/// <summary>A sprite from an atlas, by name.</summary>
public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

	public override int minWidth
	{
		get
		{
			UISpriteData sp = mType == Type.Sliced || mType == Type.Advanced ? GetAtlasSprite() : null;
			return sp == null ? base.minWidth : Math.Max(base.minWidth, sp.borderLeft + sp.borderRight);
		}
	}

	/// <summary>Also takes the sprite's own size when the atlas knows it.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp != null && (mType == Type.Simple || mType == Type.Filled))
			SetDimensions(sp.width + sp.paddingLeft + sp.paddingRight, sp.height + sp.paddingTop + sp.paddingBottom);
	}
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;

	public Texture mainTexture { get { return mTexture ?? (mMat != null ? mMat.mainTexture : null); } set { mTexture = value; } }
	public Material material { get { return mMat; } set { mMat = value; } }

	/// <summary>Also takes the texture's own size.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture t = mainTexture;
		if (t != null)
			SetDimensions(t.width, t.height);
	}
}

/// <summary>A bitmap or dynamic font.</summary>
public class UIFont : MonoBehaviour
{
	[SerializeField] Font mDynamicFont;
	[SerializeField] FontStyle mDynamicFontStyle = FontStyle.Normal;
	[SerializeField] int mDefaultSize = 16;

	public bool isDynamic { get { return mDynamicFont != null; } }
	public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }
	public FontStyle dynamicFontStyle { get { return mDynamicFontStyle; } set { mDynamicFontStyle = value; } }
	public int defaultSize { get { return mDefaultSize; } set { mDefaultSize = value; } }
}

/// <summary>Text settings shared by labels.</summary>
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
	public enum SymbolStyle { None, Normal, Colored }
}

/// <summary>
/// A text widget. Without fonts, text is measured with a fixed advance: half the font size for a narrow character, the
/// full size for a wide (CJK) one; a line is fontSize + spacingY high. Colour codes ([ff0000], [-], [b]...) take no room.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] UIFont mFont;
	[SerializeField] Font mTrueTypeFont;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
	[SerializeField] int mMaxLineCount;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] int mSpacingX;
	[SerializeField] int mSpacingY;
	[SerializeField] bool mApplyGradient;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	string mProcessedText;
	Vector2 mPrintedSize;
	bool mChanged = true;

	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (mText == v)
				return;
			mText = v;
			MarkChanged();
		}
	}

	public int fontSize { get { return mFontSize; } set { mFontSize = Math.Max(value, 0); MarkChanged(); } }
	public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; if (value != null) mTrueTypeFont = null; } }
	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; if (value != null) mFont = null; } }
	/// <summary>Either font kind: a UIFont or a Font.</summary>
	public UnityEngine.Object ambigiousFont
	{
		get { return mFont != null ? (UnityEngine.Object)mFont : mTrueTypeFont; }
		set
		{
			mFont = value as UIFont;
			mTrueTypeFont = mFont == null ? value as Font : null;
		}
	}
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; MarkChanged(); } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; MarkChanged(); } }
	public NGUIText.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }
	/// <summary>Most lines shown (0: no limit).</summary>
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = Math.Max(value, 0); MarkChanged(); } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public int spacingX { get { return mSpacingX; } set { mSpacingX = value; MarkChanged(); } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; MarkChanged(); } }
	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }

	/// <summary>Shows the choice of the popup list whose onChange list is running (a scene wires it there).</summary>
	public void SetCurrentSelection()
	{
		if (UIPopupList.current != null)
			text = UIPopupList.current.value;
	}

	/// <summary>The label's width (older name).</summary>
	public int lineWidth { get { return width; } set { width = value; } }

	/// <summary>The text as it fits the label: wrapped to its width and, when clamping, cut to its lines.</summary>
	public string processedText { get { Process(); return mProcessedText; } }

	/// <summary>Size the processed text takes.</summary>
	public Vector2 printedSize { get { Process(); return mPrintedSize; } }

	/// <summary>Sizes the label to its text on one line per line break (no wrapping).</summary>
	public void AssumeNaturalSize()
	{
		List<string> lines = SplitLines(mText, float.MaxValue);
		Vector2 size = Measure(lines);
		mWidth = Math.Max(Mathf.CeilToInt(size.x), minWidth);
		mHeight = Math.Max(Mathf.CeilToInt(size.y), minHeight);
		mChanged = true;
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely)
			AssumeNaturalSize();
	}

	/// <summary>Wraps text to this label's width and keeps the lines that fit in height; true when all of it fits.</summary>
	public bool Wrap(string text, out string final, int height)
	{
		List<string> lines = SplitLines(text ?? "", mOverflow == Overflow.ResizeFreely ? float.MaxValue : mWidth);
		int max = Math.Max(0, (int)((height + mSpacingY) / (float)Math.Max(1, mFontSize + mSpacingY)));
		if (mMaxLineCount > 0)
			max = Math.Min(max, mMaxLineCount);
		bool fits = lines.Count <= max;
		if (!fits)
			lines.RemoveRange(max, lines.Count - max);
		final = string.Join("\n", lines);
		return fits;
	}

	protected override void OnSizeChanged() { mChanged = true; }

	void MarkChanged()
	{
		mChanged = true;
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			Process();
	}

	int MaxLines()
	{
		int max = int.MaxValue;
		if (mOverflow == Overflow.ClampContent)
			max = Math.Max(1, (int)((mHeight + mSpacingY) / (float)Math.Max(1, mFontSize + mSpacingY)));
		if (mMaxLineCount > 0)
			max = Math.Min(max, mMaxLineCount);
		return max;
	}

	void Process()
	{
		if (!mChanged)
			return;
		mChanged = false;
		float wrapWidth = mOverflow == Overflow.ResizeFreely ? float.MaxValue : mWidth;
		int max = MaxLines();
		// A single line is filled to its last character that fits; more lines break between words.
		List<string> lines = SplitLines(mText, wrapWidth, max > 1);
		if (lines.Count > max)
			lines.RemoveRange(max, lines.Count - max);
		mProcessedText = string.Join("\n", lines);
		mPrintedSize = Measure(lines);
		if (mOverflow == Overflow.ResizeFreely)
		{
			mWidth = Math.Max(Mathf.CeilToInt(mPrintedSize.x), minWidth);
			mHeight = Math.Max(Mathf.CeilToInt(mPrintedSize.y), minHeight);
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			mHeight = Math.Max(Mathf.CeilToInt(mPrintedSize.y), minHeight);
		}
	}

	Vector2 Measure(List<string> lines)
	{
		float w = 0f;
		foreach (string l in lines)
			w = Math.Max(w, LineWidth(l));
		float h = lines.Count == 0 ? 0f : lines.Count * mFontSize + (lines.Count - 1) * mSpacingY;
		return new Vector2(w, h);
	}

	float Advance(char c)
	{
		bool wide = c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFF00 && c <= 0xFF60));
		return (wide ? mFontSize : mFontSize * 0.5f) + mSpacingX;
	}

	// Length of the colour/style code starting at i, or 0.
	int CodeLength(string s, int i)
	{
		if (!mEncoding || s[i] != '[')
			return 0;
		int end = s.IndexOf(']', i);
		if (end < 0)
			return 0;
		string code = s.Substring(i + 1, end - i - 1);
		if (code == "-" || code == "b" || code == "/b" || code == "i" || code == "/i" || code == "u" || code == "/u"
			|| code == "s" || code == "/s" || code == "sub" || code == "/sub" || code == "sup" || code == "/sup"
			|| code == "/url" || code.StartsWith("url=", StringComparison.Ordinal)
			|| ((code.Length == 6 || code.Length == 8) && IsHex(code)) || (code.Length == 2 && IsHex(code)))
			return end - i + 1;
		return 0;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
			if (!Uri.IsHexDigit(c))
				return false;
		return true;
	}

	float LineWidth(string line)
	{
		float w = 0f;
		for (int i = 0; i < line.Length; i++)
		{
			int code = CodeLength(line, i);
			if (code > 0)
			{
				i += code - 1;
				continue;
			}
			w += Advance(line[i]);
		}
		return w > 0f ? w - mSpacingX : 0f;
	}

	// Breaks the text at its line breaks and wherever a line would pass maxWidth (at a space when the line has one and
	// wordWrap is set).
	List<string> SplitLines(string text, float maxWidth, bool wordWrap = true)
	{
		List<string> lines = new List<string>();
		foreach (string para in (text ?? "").Replace("\r\n", "\n").Split('\n'))
		{
			StringBuilder line = new StringBuilder();
			float w = 0f;
			int lastSpace = -1;
			for (int i = 0; i < para.Length; i++)
			{
				int code = CodeLength(para, i);
				if (code > 0)
				{
					line.Append(para, i, code);
					i += code - 1;
					continue;
				}
				char c = para[i];
				float a = Advance(c);
				if (w + a - mSpacingX > maxWidth && line.Length > 0)
				{
					if (wordWrap && lastSpace > 0 && c != ' ')
					{
						string head = line.ToString(0, lastSpace);
						string tail = line.ToString(lastSpace + 1, line.Length - lastSpace - 1);
						lines.Add(head);
						line.Clear().Append(tail);
						w = LineWidth(tail) + (tail.Length > 0 ? mSpacingX : 0f);
					}
					else
					{
						lines.Add(line.ToString());
						line.Clear();
						w = 0f;
					}
					lastSpace = -1;
					if (c == ' ')
						continue;
				}
				if (c == ' ')
					lastSpace = line.Length;
				line.Append(c);
				w += a;
			}
			lines.Add(line.ToString());
		}
		return lines;
	}
}
