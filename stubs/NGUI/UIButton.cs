// Stand-in for NGUI's controls: UIButtonColor, UIButton, UIToggle, UIInput (with this project's onDeSelect), UIPopupList,
// UIProgressBar and UISlider. Each keeps its value and fires its EventDelegate list when the value changes or it is clicked.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Tints a target widget by the button's state (normal, hover, pressed, disabled).</summary>
public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mHasDefault;
	protected State mState = State.Normal;

	protected UIWidget TargetWidget
	{
		get
		{
			GameObject go = tweenTarget != null ? tweenTarget : gameObject;
			return go.FindComponent(typeof(UIWidget)) as UIWidget;
		}
	}

	/// <summary>The target's colour in the normal state.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mHasDefault)
			{
				UIWidget w = TargetWidget;
				if (w != null)
					mDefaultColor = w.color;
				mHasDefault = true;
			}
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mHasDefault = true;
			if (mState == State.Normal)
				ApplyColor();
		}
	}

	public State state { get { return mState; } set { SetState(value, false); } }

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	public virtual void SetState(State state, bool instant)
	{
		Color unused = defaultColor;
		mState = state;
		ApplyColor();
	}

	void ApplyColor()
	{
		UIWidget w = TargetWidget;
		if (w == null)
			return;
		switch (mState)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = mDefaultColor; break;
		}
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled)
			SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled)
			SetState(isOver ? State.Hover : State.Normal, false);
	}
}

/// <summary>A clickable button: a click runs its onClick list (with UIButton.current set to it) and swaps sprites by state.</summary>
public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	// Stands for the button's collider being on: a disabled button takes no touches.
	[SerializeField] bool mClickable = true;

	/// <summary>Whether the button takes touches; turning it off shows the disabled state.</summary>
	public override bool isEnabled
	{
		get { return enabled && mClickable; }
		set
		{
			if (isEnabled == value && mClickable == value)
				return;
			mClickable = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal)
				SetSprite(value);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		switch (state)
		{
			case State.Hover: SetSprite(hoverSprite); break;
			case State.Pressed: SetSprite(pressedSprite); break;
			case State.Disabled: SetSprite(disabledSprite); break;
			default: SetSprite(mNormalSprite); break;
		}
	}

	void SetSprite(string sp)
	{
		if (string.IsNullOrEmpty(sp))
			sp = mNormalSprite;
		if (string.IsNullOrEmpty(sp))
			return;
		UISprite sprite = TargetWidget as UISprite;
		if (sprite != null)
			sprite.spriteName = sp;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled)
			return;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}

/// <summary>A check box or radio button: a click flips it (a radio group keeps one on); a change runs onChange.</summary>
public class UIToggle : UIWidgetContainer
{
	/// <summary>The toggle whose onChange list is running.</summary>
	public static UIToggle current;

	static readonly List<UIToggle> sActive = new List<UIToggle>();

	/// <summary>Toggles sharing a group number other than 0 are radio buttons.</summary>
	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
				startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mIsActive)
				Set(value);
		}
	}

	public bool isChecked { get { return value; } set { this.value = value; } }

	void OnEnable() { sActive.Add(this); }
	void OnDisable() { sActive.Remove(this); }

	void Start()
	{
		if (mStarted)
			return;
		mStarted = true;
		if (activeSprite != null)
			activeSprite.alpha = 0f;
		if (startsActive)
			Set(true);
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			startsActive = state;
			return;
		}
		if (mIsActive == state)
			return;
		if (state && group != 0)
		{
			foreach (UIToggle t in sActive.ToArray())
				if (t != this && t.group == group && t.mIsActive)
					t.Set(false);
		}
		mIsActive = state;
		if (activeSprite != null)
			activeSprite.alpha = state ? 1f : 0f;
		UIToggle previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = previous;
		}
	}
}

/// <summary>A text field: keeps its value, shows it (or defaultText) in its label, fires onChange/onSubmit and this project's onDeSelect.</summary>
public class UIInput : MonoBehaviour
{
	/// <summary>The input whose delegates are running.</summary>
	public static UIInput current;

	static UIInput sSelection;

	public UILabel label;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	/// <summary>This project's addition: called when the field loses the selection.</summary>
	public EventDelegate.Callback onDeSelect;

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit)
				v = v.Substring(0, characterLimit);
			if (mValue == v)
				return;
			mValue = v;
			UpdateLabel();
			Fire(onChange);
		}
	}

	/// <summary>The value (older name).</summary>
	public string text { get { return value; } set { this.value = value; } }

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	public bool isSelected
	{
		get { return sSelection == this; }
		set
		{
			if (value)
			{
				if (sSelection == this)
					return;
				if (sSelection != null)
					sSelection.isSelected = false;
				sSelection = this;
				UpdateLabel();
			}
			else if (sSelection == this)
			{
				sSelection = null;
				UpdateLabel();
				if (onDeSelect != null)
					onDeSelect();
			}
		}
	}

	void Start() { UpdateLabel(); }

	void OnSelect(bool selected) { isSelected = selected; }

	/// <summary>Sends the value: runs onSubmit.</summary>
	public void Submit() { Fire(onSubmit); }

	void Fire(List<EventDelegate> list)
	{
		UIInput previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = previous;
		}
	}

	void UpdateLabel()
	{
		if (label != null)
			label.text = string.IsNullOrEmpty(mValue) && !isSelected ? mDefaultText : mValue;
	}
}

/// <summary>A drop-down list of strings; choosing one (setting value) runs onChange.</summary>
public class UIPopupList : UIWidgetContainer
{
	/// <summary>The list whose onChange list is running.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value)
				return;
			mSelectedItem = value;
			UIPopupList previous = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = previous;
			}
		}
	}
}

/// <summary>A bar filled to its value (0..1); a change runs onChange.</summary>
public class UIProgressBar : UIWidgetContainer
{
	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public Transform thumb;
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public FillDirection fillDirection = FillDirection.LeftToRight;
	/// <summary>Number of steps the value snaps to (0 or 1: continuous).</summary>
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1)
				return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			float after = this.value;
			if (before == after)
				return;
			UpdateVisuals();
			UIProgressBar previous = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = previous;
			}
		}
	}

	/// <summary>The alpha of the bar's widgets.</summary>
	public float alpha
	{
		get { return foregroundWidget != null ? foregroundWidget.alpha : (backgroundWidget != null ? backgroundWidget.alpha : 1f); }
		set
		{
			if (foregroundWidget != null)
				foregroundWidget.alpha = value;
			if (backgroundWidget != null)
				backgroundWidget.alpha = value;
		}
	}

	void Start() { UpdateVisuals(); }

	// A filled sprite shows the value as its fill; a plain widget as its width (or height) share of the background.
	void UpdateVisuals()
	{
		float v = value;
		UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			sprite.fillAmount = v;
		}
		else if (foregroundWidget != null && backgroundWidget != null)
		{
			if (fillDirection == FillDirection.LeftToRight || fillDirection == FillDirection.RightToLeft)
				foregroundWidget.width = Mathf.RoundToInt(backgroundWidget.width * v);
			else
				foregroundWidget.height = Mathf.RoundToInt(backgroundWidget.height * v);
		}
		if (thumb != null && backgroundWidget != null)
		{
			Vector3[] c = backgroundWidget.localCorners;
			Vector3 from = fillDirection == FillDirection.RightToLeft ? c[3] : (fillDirection == FillDirection.TopToBottom ? c[1] : c[0]);
			Vector3 to = fillDirection == FillDirection.LeftToRight ? c[3] : (fillDirection == FillDirection.RightToLeft ? c[0] : (fillDirection == FillDirection.BottomToTop ? c[1] : c[0]));
			Vector3 p = Vector3.Lerp(from, to, v);
			if (fillDirection == FillDirection.LeftToRight || fillDirection == FillDirection.RightToLeft)
				p.y = 0.5f * (c[0].y + c[1].y);
			else
				p.x = 0.5f * (c[0].x + c[3].x);
			thumb.position = backgroundWidget.transform.TransformPoint(p);
		}
	}
}

/// <summary>A progress bar the user drags.</summary>
public class UISlider : UIProgressBar { }
