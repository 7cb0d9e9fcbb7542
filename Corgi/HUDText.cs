/*
 * Shows floating NGUI text under this object: numbers, or a message with extra labels anchored on
 * its left and right. Add either merges a recent same-sign number into an existing entry or gets
 * an entry from Create, which reuses a pooled one from mUnused or builds new labels. Every Update
 * drives each entry in mList from the animation curves and returns finished ones to the pool
 * through Delete. It then stacks the remaining entries vertically. mList is re-sorted by
 * movementStart after every Add. OnEnable and OnValidate reduce the font fields to a single active
 * font.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Floating combat text drawer.
/// </summary>

[AddComponentMenu("NGUI/Examples/HUD Text")]
[ExecuteInEditMode]
public class HUDText : MonoBehaviour
{
#region Encapsulate Extra Info Class
	/// <summary>
	/// Settings for one side label; m_testString is the text that side shows whenever Create builds
	/// or reuses an entry.
	/// </summary>
	[System.Serializable]
	public class ExtraInfo
	{
		public Font		m_font;
		public int		m_fontSize = 20;
		public Vector2	m_offset = Vector3.zero;
		public Color	m_color = Color.white;
		public string	m_testString = string.Empty;
	};
#endregion
	/// <summary>
	/// One floating text. time is its creation time and stay delays the offset and alpha curves.
	/// val is the running numeric total, which stays 0 for text entries so they are never merged.
	/// </summary>
	protected class Entry
	{
		public float time;
		public float stay;
		public float offsetX;
		public float offsetY;
		public float val;
		public UILabel label;
		public UILabel lbLeft;
		public UILabel lbRight;

		public float movementStart { get { return time + stay; } }
	}

	/// <summary>
	/// Ascending by movementStart, so the backward loops in Update reach the latest-moving entry
	/// first.
	/// </summary>
	static int Comparison (Entry a, Entry b)
	{
		if (a.movementStart < b.movementStart) return -1;
		if (a.movementStart > b.movementStart) return 1;
		return 0;
	}

	[HideInInspector][SerializeField] private UIFont font;			// Obsolete, kept for backwards compatibility
	
	public UIFont bitmapFont;
	public Font trueTypeFont;
	public int fontSize = 20;
	public int fontSizeSpacingX = 0;
	public FontStyle fontStyle = FontStyle.Normal;
	public bool applyGradient = false;
	public Color gradientTop = Color.white;
	public Color gradienBottom = new Color(0.7f, 0.7f, 0.7f);
	public UILabel.Effect effect = UILabel.Effect.Shadow;
	public Color effectColor = Color.black;
	/// <summary>
	/// Offset and alpha curves are evaluated against time since movementStart (after stay); the
	/// scale and rotation curves use time since creation.
	/// </summary>
	public AnimationCurve offsetXCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(3.0f, 40.0f));
	public AnimationCurve offsetYCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(3.0f, 40.0f));
	public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1.0f,1.0f),new Keyframe(3.0f, 0.0f));
	public AnimationCurve scaleXCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(0.25f, 1.0f));
	public AnimationCurve scaleYCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(0.25f, 1.0f));
	public AnimationCurve rotationXCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(0.25f, 1.0f));
	public AnimationCurve rotationYCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(0.25f, 1.0f));
	public AnimationCurve rotationZCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f),new Keyframe(0.25f, 1.0f));

	public ExtraInfo	m_rightExtraInfo = new ExtraInfo();
	public ExtraInfo	m_leftExtraInfo = new ExtraInfo();

	/// <summary>
	/// Counts only newly built labels and is used as their name; reused entries keep their old
	/// name.
	/// </summary>
	private int counter = 0;
	private List<Entry> mList = new List<Entry>();
	private List<Entry> mUnused = new List<Entry>();
	private bool mUseDynamicFont = false;

	/// <summary>
	/// Pooled entries are not counted.
	/// </summary>
	public bool isVisible { get { return mList.Count != 0; } }

	/// <summary>
	/// Dynamic or bitmap font associated with the Draw Call.
	/// </summary>

	public Object ambigiousFont
	{
		// Priority is the TrueType font, then the bitmap font, then the obsolete field.
		get
		{
			if (trueTypeFont != null) return trueTypeFont;
			if (bitmapFont != null) return bitmapFont;
			return font;
		}
		// Values that are neither Font nor UIFont are ignored and leave every field unchanged.
		set
		{
			if (value is Font)
			{
				trueTypeFont = value as Font;
				bitmapFont = null;
				font = null;
			}
			else if (value is UIFont)
			{
				bitmapFont = value as UIFont;
				trueTypeFont = null;
				font = null;
			}
		}
	}

	/// <summary>
	/// Allocate or reuse a new entry.
	/// </summary>

	Entry Create()
	{
		// The reuse path resets timing, offsets and side texts and raises the depth above existing
		// widgets. Color, encoding and stay keep their old values unless the calling Add sets
		// them.
		if (mUnused.Count > 0)
		{
			Entry ent = mUnused[mUnused.Count - 1];
			mUnused.RemoveAt(mUnused.Count - 1);
			ent.time = Time.realtimeSinceStartup;
			ent.label.depth = NGUITools.CalculateNextDepth(gameObject);
			NGUITools.SetActive(ent.label.gameObject, true);
			ent.offsetX = 0.0f;
			ent.offsetY = 0.0f;
			ent.lbLeft.text = m_leftExtraInfo.m_testString;
			ent.lbRight.text = m_rightExtraInfo.m_testString;
			mList.Add(ent);
			return ent;
		}

		Entry e = new Entry();
		e.time = Time.realtimeSinceStartup;
		e.label = NGUITools.AddWidget<UILabel>(gameObject);
		e.label.name = counter.ToString();
		e.label.ambigiousFont = ambigiousFont;
		e.label.fontSize = fontSize;
		e.label.fontStyle = fontStyle;
		e.label.applyGradient = applyGradient;
		e.label.gradientTop = gradientTop;
		e.label.gradientBottom = gradienBottom;
		e.label.effectStyle = effect;
		e.label.effectColor = effectColor;
		e.label.overflowMethod = UILabel.Overflow.ResizeFreely;
		e.label.spacingX = fontSizeSpacingX;
		
		// The side labels are children of the main label. Their UIAnchor keeps running, so they
		// follow its edges as it resizes. Right pivot makes the left label extend away from the
		// text.
		GameObject go = new GameObject( "Left" );
		go.transform.parent = e.label.transform;
		go.layer = e.label.gameObject.layer;
		e.lbLeft = go.AddComponent<UILabel>();
		e.lbLeft.trueTypeFont = m_leftExtraInfo.m_font;
		e.lbLeft.fontSize = m_leftExtraInfo.m_fontSize;
		e.lbLeft.color = m_leftExtraInfo.m_color;
		e.lbLeft.text =  m_leftExtraInfo.m_testString;
		e.lbLeft.pivot = UIWidget.Pivot.Right;
		UIAnchor leftanchor = go.AddComponent<UIAnchor>();
		leftanchor.runOnlyOnce = false;		
		leftanchor.side = UIAnchor.Side.Left;
		leftanchor.container = e.label.gameObject;
		leftanchor.pixelOffset = m_leftExtraInfo.m_offset;
		
		GameObject goright = new GameObject( "Right" );
		goright.transform.parent = e.label.transform;
		goright.layer = e.label.gameObject.layer;
		e.lbRight = goright.AddComponent<UILabel>();
		e.lbRight.trueTypeFont = m_rightExtraInfo.m_font;
		e.lbRight.fontSize = m_rightExtraInfo.m_fontSize;
		e.lbRight.color = m_rightExtraInfo.m_color;
		e.lbRight.text =  m_rightExtraInfo.m_testString;
		e.lbRight.pivot = UIWidget.Pivot.Left;
		UIAnchor rightanchor = goright.AddComponent<UIAnchor>();
		rightanchor.runOnlyOnce = false;
		rightanchor.side = UIAnchor.Side.Right;
		rightanchor.container = e.label.gameObject;
		rightanchor.pixelOffset = m_rightExtraInfo.m_offset;
		
		// A new label starts almost invisible until Update applies the scale curves, which are
		// likewise clamped at 0.001.
		e.label.cachedTransform.localScale = new Vector3(0.001f,0.001f,0.001f);
		mList.Add(e);
		++counter;
		return e;
	}

	/// <summary>
	/// Delete the specified entry.
	/// </summary>

	void Delete (Entry ent)
	{
		// Pooled instead of destroyed; the GameObject is only deactivated.
		mList.Remove(ent);
		mUnused.Add(ent);
		NGUITools.SetActive(ent.label.gameObject, false);
	}

	/// <summary>
	/// Add new floating text.  The string result should only contain the final value, such as "+123" or "-123".
	/// </summary>

	public void Add (object obj, Color c, float stayDuration)
	{
		if (!enabled) return;

		float fTime = Time.realtimeSinceStartup;

		// Try to merge this entry with an existing one
		bool isNumber = false;
		float num = 0;

		if (obj is float)
		{
			isNumber = true;
			num = (float)obj;
		}
		else if (obj is int)
		{
			isNumber = true;
			num = (int)obj;
		}

		if (isNumber)
		{
			// A zero amount shows nothing and creates no entry.
			if (num == 0f) return;

			// Scans newest first and skips entries created over one second ago and text entries. A
			// same-sign match absorbs the amount without resetting its timers: +50 then +30 within
			// a second shows "+80".
			for (int i = mList.Count; i > 0; )
			{
				Entry ent = mList[--i];
				if (ent.time + 1f < fTime || ent.val == 0f) continue;

				if (ent.val < 0 && num < 0)
				{
					ent.val += num;
					ent.label.text = Mathf.RoundToInt(ent.val).ToString();
					return;
				}
				else if (ent.val > 0 && num > 0)
				{
					ent.val += num;
					ent.label.text = "+" + Mathf.RoundToInt(ent.val);
					return;
				}
			}
		}

		Entry ent2 = Create();
		ent2.stay = stayDuration;
		ent2.label.color = c;
		// Alpha is left at zero until Update evaluates alphaCurve.
		ent2.label.alpha = 0f;
		ent2.val = num;

		if (isNumber)
		{
			// Negative numbers get their sign from ToString, positive ones an explicit "+"; -12.6
			// rounds to "-13".
			ent2.label.text = (num < 0) ? Mathf.RoundToInt(ent2.val).ToString() : "+" + Mathf.RoundToInt(ent2.val);
		}
		else
		{
			ent2.label.text = obj.ToString();
		}

		mList.Sort(Comparison);
	}

	/// <summary>
	/// Message entry with colored encoding enabled. stay 0 starts its curves at once and val 0
	/// keeps it out of number merging.
	/// </summary>
	public void Add( string i_strMessage, string i_strLeft, string i_strRight)
	{
		if (!enabled) return;

		float fTime = Time.realtimeSinceStartup;

		Entry ent = Create();
		ent.stay = 0f;
		ent.label.supportEncoding = true;
		ent.label.symbolStyle = NGUIText.SymbolStyle.Colored;
		ent.label.alpha = 0f;
		ent.val = 0;
		
		ent.label.text = i_strMessage;
		ent.lbLeft.text = i_strLeft;
		ent.lbRight.text = i_strRight;

		mList.Sort(Comparison);
	}
	
	/// <summary>
	/// Automatically transfer the dynamic font reference to the trueTypeFont.
	/// </summary>

	void OnEnable ()
	{
		// Moves the obsolete font into trueTypeFont or bitmapFont, then clears it so this runs
		// only once per stored value.
		if (font != null)
		{
			if (font.isDynamic)
			{
				trueTypeFont = font.dynamicFont;
				fontStyle = font.dynamicFontStyle;
				mUseDynamicFont = true;
			}
			else if (bitmapFont == null)
			{
				bitmapFont = font;
				mUseDynamicFont = false;
			}
			font = null;
		}
	}
	
	/// <summary>
	/// Ensure that we have some font assigned after making changes.
	/// </summary>
	
	void OnValidate ()
	{
		// Both fields are cleared first so that exactly one can be restored. TrueType wins when
		// there is no bitmap font or when dynamic mode is off.
		Font ttf = trueTypeFont;
		UIFont fnt = bitmapFont;
		bitmapFont = null;
		trueTypeFont = null;

		if (ttf != null && (fnt == null || !mUseDynamicFont))
		{
			bitmapFont = null;
			trueTypeFont = ttf;
			mUseDynamicFont = true;
		}
		else if (fnt != null)
		{
			// A dynamic UIFont is replaced by its underlying Font, taking its style and default
			// size.
			if (fnt.isDynamic)
			{
				trueTypeFont = fnt.dynamicFont;
				fontStyle = fnt.dynamicFontStyle;
				fontSize = fnt.defaultSize;
				mUseDynamicFont = true;
			}
			else
			{
				bitmapFont = fnt;
				mUseDynamicFont = false;
			}
		}
		else
		{
			// Reached only when both fonts are null, so both stay null.
			trueTypeFont = ttf;
			mUseDynamicFont = true;
		}
	}

	/// <summary>
	/// Clear mList instances.
	/// </summary>

	void OnDisable ()
	{
		// Entries stay in mList with hidden labels, and Update enables them again. Entries whose
		// label no longer exists are dropped.
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			if (ent.label != null) ent.label.enabled = false;
			else mList.RemoveAt(i);
		}
	}

	void Update ()
	{
		float realTime = RealTime.time;

		//カーブの終端値とと表示時間の長さを「一番長い」ところから求める
		Keyframe[] offsetXKeys = offsetXCurve.keys;
		Keyframe[] offsetYKeys = offsetYCurve.keys;
		Keyframe[] alphaKeys = alphaCurve.keys;
		Keyframe[] scaleXKeys = scaleXCurve.keys;
		Keyframe[] scaleYKeys = scaleYCurve.keys;
		Keyframe[] rotationXKeys = rotationXCurve.keys;
		Keyframe[] rotationYKeys = rotationYCurve.keys;
		Keyframe[] rotationZKeys = rotationZCurve.keys;
		
		// An entry's lifetime is the latest final key time among the offset, alpha and scale
		// curves; rotation curves are not included. With the defaults, max(3, 3, 3, 0.25, 0.25) =
		// 3, so an entry is deleted once more than 3 seconds have passed after its stay.
		float offsetTimeEnd = offsetXKeys[offsetXKeys.Length - 1].time;
		float offsetEndValue = offsetYKeys[offsetYKeys.Length - 1].time;
		float alphaTimeEnd = alphaKeys[alphaKeys.Length - 1].time;
		float scaleTimeEnd = scaleXKeys[scaleXKeys.Length - 1].time;
		float scaleEndValue = scaleYKeys[scaleYKeys.Length - 1].time;
		float maxTimeEnd = Mathf.Max(Mathf.Max(scaleEndValue, scaleTimeEnd), Mathf.Max(Mathf.Max(offsetTimeEnd, offsetEndValue),alphaTimeEnd));
		
		//アニメーションカーブから座標を算出する
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			float time = realTime - ent.movementStart;
			ent.offsetX = offsetXCurve.Evaluate( time );
			ent.offsetY = offsetYCurve.Evaluate( time );
			ent.label.alpha = alphaCurve.Evaluate(time);
			
			float scalex = scaleXCurve.Evaluate( realTime - ent.time );
			float scaley = scaleYCurve.Evaluate( realTime - ent.time );
			// Keeps the scale above zero even where a curve reaches zero.
			if( scaley < 0.001f ) scaley = 0.001f;
			if( scalex < 0.001f ) scalex = 0.001f;
			ent.label.cachedTransform.localScale = new Vector3(scalex, scaley, 1.0f);
			
			float XRotation = rotationXCurve.Evaluate( realTime - ent.time );
			float YRotation = rotationYCurve.Evaluate( realTime - ent.time );
			float ZRotation = rotationZCurve.Evaluate( realTime - ent.time );
			// Rotation curve values are turns, so 0.25 becomes 90 degrees.
			ent.label.cachedTransform.rotation = Quaternion.Euler(XRotation * 360.0f,YRotation * 360.0f , ZRotation * 360.0f);
			
			//表示している告知がカーブの終了値を超えた場合、削除、もしくは表示する
			if (time > maxTimeEnd)
			{
				// Iterating backwards means removing index i leaves the unvisited lower indices
				// unchanged.
				Delete(ent);
			}
			else
			{
				ent.label.enabled = true;
			}
		}
		
		// Each entry sits at its own curve offset or directly above the previous entry, whichever
		// is higher. Example: the first entry has offsetY 10, scale 1 and font size 20, so it goes
		// at 10 and offset becomes 30. The next entry, with offsetY 5, then goes at 30.
		float offset = 0f;
		
		
		
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			offset = Mathf.Max(offset,  ent.offsetY);
			ent.label.cachedTransform.localPosition = new Vector3(ent.offsetX, offset, 0f);
			offset += Mathf.Round(ent.label.cachedTransform.localScale.y * ent.label.fontSize);
		}
	}
}
