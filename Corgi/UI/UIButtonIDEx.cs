/*
 * Turns input on a button into messages: the OnHover, OnPress, OnClick and OnDoubleClick callbacks
 * pick the enabled ButtonEvent entries of the matching type, and Send calls each entry's method on
 * its target with the button's int or long id. A long press is timed with Invoke: OnPress
 * schedules CheckPressing after pressingDuration, plus an optional effect and force-touch polling,
 * and a click, a drag or a fired long press cancels them. pressingTriggered links both paths, so
 * ignoreClickAfterPressing can drop the click that ends a fired long press.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
	public class UIButtonIDEx : MonoBehaviour
	{
		private const float FORCE_TOUCH_CHECK_RATE = 0.1f;
		
		/// <summary>
		/// Holds the clicking button while OnClick dispatches its handlers, and is set back to null
		/// afterwards.
		/// </summary>
		public static UIButtonIDEx current = null;

		[SerializeField]
		protected UIButtonWidgetType	uiWidgetType;			// 가이드 관련으로 사용
		[SerializeField]
		protected GameObject			disableActiveObject;	// SetActive를 사용해서 Enable설정하는 경우 지정
		[SerializeField]
		protected UISprite				buttonSprite;

		public UILabel					buttonLabel;
		public int						buttonID;
		/// <summary>
		/// Seconds a press must last before OnPressing entries fire; 0 or less turns the long press
		/// off.
		/// </summary>
		public float					pressingDuration = 0;
		public bool						enableLongKeyEffect = true;
		public bool						ignoreClickAfterPressing = false;

		public List<ButtonEvent>		buttonEvents = new List<ButtonEvent>();

		/// <summary>
		/// Delay before the long-key effect shows; the effect then runs for pressingDuration minus
		/// this, e.g. 1.0 - 0.2 = 0.8 seconds.
		/// </summary>
		protected float					longKeyEffectStart = 0.2f;

		protected UIButton				_buttonComp = null;
		protected bool					started;
		protected bool					highlighted = false;
		protected bool					pressingTriggered = false;
		protected bool					pressingCheck = false;
		protected Color					originLabelColor = Color.white;

		protected string				_label;
		protected string				_spriteName;
		protected long					_buttonLongID = -1;
		/// <summary>
		/// Chooses which id Send passes and which getter is valid; whichever id setter ran last
		/// decides it.
		/// </summary>
		protected bool					_useLongValue = false;

		public int	ButtonID				
		{ 
			get
			{
				// Returns -1 with an error while the long id is active, and ButtonLongID does the
				// reverse.
				if (_useLongValue)
				{
					Debug.LogError("should use Long value! : " + buttonID + " / " + _buttonLongID);
					return -1;
				}
				return buttonID;
			}
			set 
			{
				buttonID = value;
				_useLongValue = false;
			}
		}

		public long	ButtonLongID					
		{ 
			get
			{
				if (_useLongValue == false)
				{
					Debug.LogError("should use int value! : " + buttonID + " / " + _buttonLongID);
					return -1;
				}
				return _buttonLongID;
			}
			set 
			{
				_buttonLongID = value;
				_useLongValue = true;
			}
		}

		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
				if (buttonLabel != null)
				{
					buttonLabel.text = _label;
				}
			}
		}

		public string SpriteName
		{
			set
			{
				_spriteName = value;
				if (buttonSprite != null)
				{
					buttonSprite.spriteName = value;
				}
			}
		}

		public string IconName
		{
			set
			{
				_spriteName = value;
				if (buttonSprite != null)
				{
					Singleton<UIAtlasManager>.Instance.SetIconSprite(buttonSprite, _spriteName);
				}
			}
		}

		public bool IsEnabled
		{
			get
			{
				if (_buttonComp == null)
					_buttonComp = gameObject.GetComponent<UIButton>();

				return _buttonComp != null && _buttonComp.isEnabled;
			}

			set
			{
				if (_buttonComp == null)
					_buttonComp = gameObject.GetComponent<UIButton>();

				if (_buttonComp)
				{
					_buttonComp.isEnabled = value;

					// With a disableActiveObject, that object is shown while disabled and the
					// label keeps its color; otherwise the label is tinted from its Awake color,
					// e.g. a white label times a grey disabledColor turns grey.
					if (null == disableActiveObject)
					{
						if (null != buttonLabel)
						{
							if (value)
							{
								buttonLabel.color = originLabelColor * _buttonComp.defaultColor;
							}
							else
							{
								buttonLabel.color = originLabelColor * _buttonComp.disabledColor;
							}
						}
					}
					else
					{
						disableActiveObject.SetActive(!value);
					}
				}
			}
		}	

		void Awake()
		{
			if (null != buttonLabel)
			{
				// Kept so each tint multiplies the original color rather than an already tinted
				// one.
				originLabelColor = buttonLabel.color;
			}
		}

		protected virtual void Start()
		{
			started = true;
			_buttonComp = gameObject.GetComponent<UIButton>();
		}

		void OnDestroy()
		{
			_buttonComp = null;
			buttonEvents.Clear();
		}

		/// <summary>
		/// Invoke counts scaled time, so the delay is multiplied by timeScale to last the given
		/// real time, e.g. 1 second at timeScale 0.5 becomes an Invoke of 0.5. At timeScale 0 or
		/// below, nothing is scheduled.
		/// </summary>
		private void InvokeRealTime(string name, float duration)
		{
			if (Time.timeScale <= 0f)
			{
				return;
			}

			Invoke(name, duration * Time.timeScale);
		}

		public void OnDragStart()
		{
			CancelPressing();
		}

		protected void OnHover(bool isOver)
		{
			if (null == buttonEvents)
			{
				return;
			}

			// Cancels every pending invoke on this component, including CheckPressing and
			// force-touch polling.
			CancelInvoke();

			if (enabled)
			{
				for (int i = 0; i < buttonEvents.Count; i++)
				{
					ButtonEvent buttonEvent = buttonEvents[i];
					if (null == buttonEvent)
					{
						continue;
					}

					if((isOver && buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnMouseOver) ||
					   (!isOver && buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnMouseOut))
					{
						Send(buttonEvent);
					}

					highlighted = isOver;
				}
			}
		}

		/// <summary>
		/// Polled by InvokeRepeating from OnPress; it stops its own polling once the component is
		/// disabled or the object is inactive.
		/// </summary>
		private void CheckForceTouch()
		{
			if (enabled == false || gameObject.activeInHierarchy == false)
			{
				CancelInvoke();
				return;
			}

			if (InputManager.instance == null || InputManager.instance.touches == null || buttonEvents == null || pressingTriggered)
			{
				return;
			}
			for (int i = 0; i < InputManager.instance.touches.Count; i++)
			{
				NativeTouch touch = InputManager.instance.touches[i];

				// A hard press counts when force passes half the reported maximum, e.g. force 3.5
				// with maxforce 6; a maxforce of 0 carries no force data and is ignored.
				if (touch.maxforce > 0 &&
					touch.force > touch.maxforce * 0.5f)
				{
					for (int j = 0; j < buttonEvents.Count; j++)
					{
						ButtonEvent buttonEvent = buttonEvents[j];
						if (null == buttonEvent)
						{
							continue;
						}

						if (buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnPressing)
						{
							Send(buttonEvent);
							CancelInvoke();
							pressingCheck = false;
							pressingTriggered = true;
							if(pressingDuration > 0)
							{
								HideLongKeyEffect();
							}
						}
					}
				}

				// After firing, the remaining touches are skipped, and later polls return at once
				// because pressingTriggered is set.
				if (pressingTriggered)
				{
					break;
				}
			}
		}

		protected void OnPress(bool isPressed)
		{
			if (null == buttonEvents)
			{
				return;
			}

			// A release lands here too, so it cancels the long-press timer without clearing
			// pressingTriggered, which OnClick still reads.
			CancelInvoke();

			if (enabled)
			{
				bool isPressingButton = false;

				for (int i = 0; i < buttonEvents.Count; i++)
				{
					ButtonEvent buttonEvent = buttonEvents[i];
					if (null == buttonEvent)
					{
						continue;
					}

					if((isPressed && buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnPress) ||
					   (!isPressed && buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnRelease))
					{
						Send(buttonEvent);
					}

					if (buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnPressing)
					{
						isPressingButton = true;
					}
				}

				if(isPressed)
				{
					pressingTriggered = false;
					// Arms the long press only when an enabled OnPressing entry exists,
					// pressingDuration is positive and the long-key option is on.
					if (isPressingButton && pressingDuration > 0 && Singleton<OptionManager>.Instance.IsEnableLongKey)
					{
						pressingTriggered = false;
						pressingCheck = true;
						if (enableLongKeyEffect)
						{
							InvokeRealTime("ShowLongKeyEffect", longKeyEffectStart);
						}

						InvokeRealTime("CheckPressing", pressingDuration);

						if (InputManager.instance != null && InputManager.instance.forceTouchState == ForceTouchState.Supported)
						{
							// Cancelled first so that repeated presses don't stack polling loops.
							CancelInvoke("CheckForceTouch");
							InvokeRepeating("CheckForceTouch", 0f, FORCE_TOUCH_CHECK_RATE);
						}
					}
				}
			}
		}

		protected void OnClick()
		{
			if (null == buttonEvents)
			{
				return;
			}

			CancelInvoke();
			pressingCheck = false;
			if(pressingDuration > 0)
			{
				HideLongKeyEffect();
			}

			if (enabled)
			{
				for (int i = 0; i < buttonEvents.Count; i++)
				{
					ButtonEvent buttonEvent = buttonEvents[i];
					if (null == buttonEvent || !buttonEvent.IsEnable)
					{
						continue;
					}

					if(buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnClick)
					{
						if (pressingTriggered == false || ignoreClickAfterPressing == false)
						{
							// Assigned only when no other button already holds current.
							if (current == null)
							{
								current = this;
							}
							OnClickHandler(buttonEvent);
						}
					}
				}
				current = null;
			}
		}

		protected virtual void OnClickHandler(ButtonEvent triggerHandler)
		{
			Send(triggerHandler);

			// Also reports the click to the guide system under the widget type's name, unless that
			// type is Undefined.
			if (uiWidgetType != UIButtonWidgetType.Undefined)
			{
				Singleton<GuideManager>.Instance.DispatchGuideEvent (GuideEventType.Click, new string[] { uiWidgetType.ToString () });
			}

		}

		protected void OnDoubleClick()
		{
			if (null == buttonEvents)
			{
				return;
			}

			CancelInvoke();

			if (enabled)
			{
				for (int i = 0; i < buttonEvents.Count; i++)
				{
					ButtonEvent buttonEvent = buttonEvents[i];
					if (null == buttonEvent)
					{
						continue;
					}

					if(buttonEvent.IsEnable && buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnDoubleClick)
					{
						Send(buttonEvent);
					}
				}
			}
		}

		protected void Send(ButtonEvent triggerHandler)
		{
			if (null == triggerHandler)
			{
				return;
			}

			// A null or empty method name is logged and nothing is sent.
			if (triggerHandler.methodName == null || triggerHandler.methodName == "")
			{
				UnityEngine.Debug.LogError("can't not find a method which name is <" + triggerHandler.methodName + ">");
				return;
			}
			
			// Messages go to this object when the entry has no target, and DontRequireReceiver
			// keeps a missing method silent; the receiving method's parameter should take a long
			// or an int to match _useLongValue.
			GameObject targetObj = (triggerHandler.target == null) ? gameObject : triggerHandler.target;

			if(_useLongValue)
			{
				targetObj.SendMessage(triggerHandler.methodName, _buttonLongID, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				targetObj.SendMessage(triggerHandler.methodName, buttonID, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void EnableButtonEvent(ButtonEvent.ButtonEventType buttonEventType, bool isEnable)
		{
			if (null == buttonEvents)
			{
				return;
			}

			for (int i = 0; i < buttonEvents.Count; i++)
			{
				ButtonEvent buttonEvent = buttonEvents[i];
				if (null == buttonEvent)
				{
					continue;
				}

				// Every entry of the given type is changed, not just the first.
				if (buttonEvent.buttonEventType == buttonEventType)
				{
					buttonEvent.IsEnable = isEnable;
				}
			}
		}

		
		public void EnableAllButtonEvents(bool isEnable)
		{
			if (null == buttonEvents)
			{
				return;
			}

			for (int i = 0; i < buttonEvents.Count; i++)
			{
				ButtonEvent buttonEvent = buttonEvents[i];
				if (null == buttonEvent)
				{
					continue;
				}

				buttonEvent.IsEnable = isEnable;
			}
		}

		protected void CheckPressing()
		{
			// Guards against a late invoke that arrives after release or after force touch already
			// fired.
			if (pressingCheck == false || pressingTriggered)
				return;

			if (null == buttonEvents)
			{
				return;
			}

			// Cleared before the loop so the long press fires only once per press.
			pressingCheck = false;
			if (enabled)
			{
				for (int i = 0; i < buttonEvents.Count; i++)
				{
					ButtonEvent buttonEvent = buttonEvents[i];
					if (null == buttonEvent)
					{
						continue;
					}

					if(buttonEvent.buttonEventType == ButtonEvent.ButtonEventType.OnPressing && buttonEvent.IsEnable)
					{
						pressingTriggered = true;
						Send(buttonEvent);
						CancelInvoke();
					}
				}
			}
		}

		protected void ShowLongKeyEffect()
		{
			if (pressingCheck == false)
				return;

			// Skips the effect when it would have no time left, e.g. a pressingDuration of 0.2
			// with the 0.2 start.
			if (pressingDuration - longKeyEffectStart <= 0.0f)
				return;

			if (MonoSingleton<LongKeyEffect>.instance != null)
				MonoSingleton<LongKeyEffect>.instance.PlayLongKeyEffect(pressingDuration - longKeyEffectStart);
		}

		protected void HideLongKeyEffect()
		{
			if (MonoSingleton<LongKeyEffect>.instance != null)
				MonoSingleton<LongKeyEffect>.instance.StopLongKeyEffect();
		}

		/// <summary>
		/// Resets both flags so an interrupted press neither fires nor suppresses the next click.
		/// </summary>
		void CancelPressing()
		{
			CancelInvoke();
			pressingCheck = false;
			pressingTriggered = false;
			HideLongKeyEffect();
		}

		void OnDragging()
		{
			// Dragging cancels only while a long press is being timed.
			if (pressingCheck == false)
				return;

			CancelPressing();
		}
	}
}
