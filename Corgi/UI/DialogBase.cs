/*
 * Provides shared popup behaviour: a title, a background whose width and height can be set, and
 * open and close scale tweens through LeanTween. Open activates the object and plays a grow tween;
 * during the tween UI camera raycasts are held and the tutorial is paused until OnOpenComplete
 * releases both. Close plays a shrink tween only when animation is on and the box is mostly
 * visible, otherwise it finishes at once. Either way it ends in OnCloseComplete, which resets
 * alpha, scale and the close guard. Escape and the close button both lead to the overridable
 * OnClickCloseButton.
 */
using UnityEngine;
using System;

namespace Corgi.UI
{
	public class DialogBase : PopupBase
	{
		public UILabel dialogTitle;
		public UISprite dialogBG;
		public Transform dialogBody;
		
		protected int _width;
		protected int _height;
		
		protected string _title;
		
		protected LTDescr _openCloseTweenHandle;
		
		/// <summary>
		/// Stays true from the start of the open tween until OnOpenComplete runs, so a close that
		/// cancels the open tween can still release the raycast hold and tutorial pause.
		/// </summary>
		private bool _openTweenPending;
		
		protected bool _useOpenCloseAnimation = true;
		
		public CorgiLayer CurLayer
		{
			get { return (CorgiLayer)(this.gameObject.layer); }
		}
		
		public string Title 
		{
			get { return _title; }
			set 
			{
				_title = value;
				if(dialogTitle != null)
				{
					dialogTitle.text = _title;
				}
			}
		}
		
		public int Width
		{
			get { return _width; }
			set { _width = value;
				SetBGWidth(value);
			}
		}
		
		public int Height
		{
			get { return _height; }
			set 
			{
				_height = value;
				SetBGHeight(value);
			}
		}
		
		public bool Active
		{
			set
			{
				// Changes the active state only when it differs; any exception from SetActive is
				// swallowed.
				try
				{
					if(this.gameObject.activeSelf == false && value == true)
					{
						this.gameObject.SetActive(true);
					}
					else if(this.gameObject.activeSelf == true && value == false)
					{
						this.gameObject.SetActive(false);
					}
				}
				catch
				{
				}
			}
		}
		
		protected override void Awake()
		{
			base.Awake();
			
			// Caches the background's designed size as the starting Width and Height.
			if(dialogBG != null)
			{
				_width = dialogBG.width;
				_height = dialogBG.height;
			}
			
			SetCloseBasePopup(true);
		}
		
		protected override void Start()
		{
			// Animation is off during base.Start, so any Open or Close it makes happens without
			// tweening.
			bool origianlUseCloseAnimationValue = _useOpenCloseAnimation;
			_useOpenCloseAnimation = false;
			base.Start();
			_useOpenCloseAnimation = origianlUseCloseAnimationValue;
			
			// Pushes a null title to the label so that no leftover text shows.
			if(_title == null)
			{
				this.Title = null;
			}
		}
		
		public override void Open()
		{
			if(!this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(true);
			}
			
			base.Open();
			
			isClose = false;
				
			if(_useOpenCloseAnimation)
			{
				Singleton<TutorialManager>.Instance.PauseEnabledTutorial = true;
				ShowOpenAnimation();
			}
		}
		
		/// <summary>
		/// Ignores repeated Close calls until OnCloseComplete clears this flag.
		/// </summary>
		bool isClose = false;
		
		public override void Close()
		{
			if(isClose)
				return;
			
			isClose = true;
			
			// Alpha is read before base.Close and restored afterwards so that the shrink tween
			// plays on a visible box. A box below 0.8 alpha, for example one still fading in,
			// skips the tween and completes at once.
			float curAlpha = Alpha;
			base.Close();
			
			if(_useOpenCloseAnimation && curAlpha >= 0.8f)
			{
				Alpha = curAlpha;
				ShowCloseAnimation();
			}
			else
			{
				OnCloseComplete();
			}
		}
		
		protected virtual void ShowOpenAnimation()
		{
			// Grows from 0.8 to full scale over 0.2 s with an overshooting ease, after cancelling
			// any earlier tween on this transform.
			this.transform.localScale = Vector3.one * 0.8f;
			
			Singleton<GamePhaseManager>.Instance.HoldUICameraRayCast(true);
			
			if(_openCloseTweenHandle != null && _openCloseTweenHandle.trans.Equals(this.transform))
			{
				_openCloseTweenHandle.cancel();
			}
			
			_openTweenPending = true;
			_openCloseTweenHandle = LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setOnComplete(OnOpenComplete);
		}

		protected virtual void ShowCloseAnimation()
		{
			if(_openCloseTweenHandle != null && _openCloseTweenHandle.trans.Equals(this.transform))
			{
				_openCloseTweenHandle.cancel();
			}
			
			// A cancelled open tween never reaches OnOpenComplete, so the raycast hold and
			// tutorial pause are released here.
			if(_openTweenPending)
			{
				_openTweenPending = false;
				Singleton<TutorialManager>.Instance.PauseEnabledTutorial = false;
				Singleton<GamePhaseManager>.Instance.HoldUICameraRayCast(false);
			}
			
			// Shrinks to half size over 0.2 s; OnCloseComplete then restores the scale to 1.
			_openCloseTweenHandle = LeanTween.scale(this.gameObject, Vector3.one * 0.5f, 0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(OnCloseComplete);
		}
		
		protected virtual void OnOpenComplete()
		{
			_openTweenPending = false;
			
			Singleton<TutorialManager>.Instance.PauseEnabledTutorial = false;
			
			Singleton<GamePhaseManager>.Instance.HoldUICameraRayCast(false);
		}
		
		protected virtual void OnCloseComplete()
		{
			isClose = false;
			
			this.enabled = false;
			
			Alpha = 0;
			
			this.transform.localScale = Vector3.one;
			
			// Only non-Dialog widget types are deactivated; a Dialog stays active, hidden by zero
			// alpha and its disabled component.
			if(_uiWidgetType != UIWidgetType.Dialog)
			{
				this.gameObject.SetActive(false);
			}
		}
		
		public override void OnClickEscape()
		{
			OnClickCloseButton();
		}
		
		private void SetBGWidth(int width)
		{
			if(dialogBG != null)
			{
				dialogBG.width = width;
			}
		}
		
		private void SetBGHeight(int height)
		{
			if(dialogBG != null)
			{
				dialogBG.height = height;
			}
		}
		
		protected void SetBGVisible(bool visible)
		{
			if(dialogBG != null)
			{
				dialogBG.alpha = visible ? 1 : 0;
			}
		}
		
		public virtual void OnClickCloseButton()
		{
			Close();
		}
	}
}
