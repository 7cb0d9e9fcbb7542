/*
 * Lays out a row of a leading label, a resource icon and a trailing label, centres it, and colours
 * it and toggles its button by whether the player holds enough of one resource. Awake registers it
 * with Player as an observer for its resource type, and OnDestroy detaches it. Resource updates
 * and the setters for type, amount and external condition all flow into CheckResource.
 * CheckResource applies the enough or insufficient styling and schedules a one-frame-delayed
 * relayout. InvalidateNow does that layout, shrinking both labels proportionally when the row is
 * wider than _maxWidth.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI 
{
	public class ResourceButtonLabel : MonoBehaviour, IResourceUpdateObserver {
		[SerializeField] protected ResourceType _resourceType = ResourceType.None;
		[SerializeField] protected UIButton _buttonComp;
		[SerializeField] protected UILabel _formerLabel;
		[SerializeField] protected UISprite _resourceSprite;
		[SerializeField] protected UILabel _latterLabel;
		/// <summary>
		/// A _maxWidth of 0 or less turns off shrinking; _offsetX shifts the centred row; _spacingX
		/// is the gap added after each element.
		/// </summary>
		[SerializeField] protected float _maxWidth = 0;
		[SerializeField] protected float _offsetX = 0;
		[SerializeField] protected float _spacingX = 0;
		[SerializeField] protected int _requiredResource = 10;
		/// <summary>
		/// Colour strings passed to CorgiColor.GetColoredText; the disabled pair applies while the
		/// resource is short, except for gems.
		/// </summary>
		[SerializeField] protected string _normalFormerLabelColor = CorgiColor.BBC_COLOR_BLACK;
		[SerializeField] protected string _disabledFormerLabelColor = CorgiColor.BBC_COLOR_SCARLET;
		[SerializeField] protected string _normalLatterLabelColor = CorgiColor.BBC_COLOR_BLACK;
		[SerializeField] protected string _disabledLatterLabelColor = CorgiColor.BBC_COLOR_SCARLET;
		
		/// <summary>
		/// _hasValidGO is true from Awake until OnDestroy and gates every layout; _isSet false
		/// forces the next CheckResource to restyle even if the result did not change.
		/// </summary>
		protected bool _hasValidGO = false;
		protected bool _isSet = false;
		protected string _formerLabelColor;
		protected string _latterLabelColor;
		/// <summary>
		/// Cached texts; when empty, InvalidateNow reloads them from the label itself or its
		/// localization component.
		/// </summary>
		[SerializeField] protected string _formerText = null;
		[SerializeField] protected string _latterText = null;
		
		/// <summary>
		/// When false, resource checks still recolour the labels but never change the button's
		/// enabled state.
		/// </summary>
		[SerializeField] protected bool _setButtonEnable = true;
		/// <summary>
		/// _externalCondition false keeps the button disabled whatever the amount;
		/// _isResourceEnough caches the last HaveEnoughResource result.
		/// </summary>
		protected bool _externalCondition = true;
		protected bool _isResourceEnough = true;
		
		public ResourceType ResourceType 
		{
			get { return _resourceType; } 
			// Type, amount and external-condition setters re-run the check unconditionally through
			// CheckResourceNow.
			set { _resourceType = value; CheckResourceNow(); } 
		}
		
		public int RequiredResource 
		{
			get { return _requiredResource; } 
			set { _requiredResource = value; CheckResourceNow(); } 
		}
		
		public bool ExternalCondition
		{
			set { _externalCondition = value; CheckResourceNow(); }
		}
		
		public string FormerText
		{
			set { _formerText = value; Invalidate(); }
		}
		
		public string LatterText
		{
			set { _latterText = value; Invalidate(); }
		}
		
		protected void Awake()
		{					
			// Set before InvalidateNow below, which returns immediately while this flag is false.
			_hasValidGO = true;
			// Without a Player at this point no observer is registered, so no resource updates
			// reach this label.
			if(Player.Instance != null)
			{
				Player.Instance.AttachResourceUpdateObserver(_resourceType, this);
			}
			// Starts with normal colours until a resource check says otherwise.
			_formerLabelColor = _normalFormerLabelColor;
			_latterLabelColor = _normalLatterLabelColor;
			InvalidateNow();
		}
		
		protected void OnDestroy()
		{
			// Cleared so a delayed InvalidateNow still pending returns without touching destroyed
			// objects.
			_hasValidGO = false;
			_buttonComp = null;
			if(Player.Instance != null)
			{
				Player.Instance.DetachResourceUpdateObserver(_resourceType, this);
			}
		}
		
		protected void Invalidate()
		{
			// A request made while the object is tweening is dropped, not queued; otherwise each
			// call schedules its own InvalidateNow one CorgiConst.FRAME_TIME later.
			if(_hasValidGO && gameObject != null && LeanTween.isTweening(gameObject) == false)
			{
				LeanTween.delayedCall(CorgiConst.FRAME_TIME, InvalidateNow);
			}
		}
		
		public void InvalidateNow()
		{
			if(!_hasValidGO)
			{
				return;
			}
			
			// Running x position: each placed element adds its width plus _spacingX.
			float localPosX = 0.0f;
			
			if(_formerLabel != null)
			{
				// ResizeFreely makes the width follow the text, undoing any earlier ShrinkContents
				// pass so width below is the text's full size.
				_formerLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
				_formerText = !string.IsNullOrEmpty(_formerText) ? _formerText : GetTextFromUILabel(_formerLabel);
				SetLabelTransform(_formerLabel, CorgiColor.GetColoredText(_formerLabelColor, _formerText), ref localPosX);
			}
			
			SetSpriteTransform(ref localPosX);
			
			if(_latterLabel != null)
			{
				_latterLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
				_latterText = !string.IsNullOrEmpty(_latterText) ? _latterText : GetTextFromUILabel(_latterLabel);
				SetLabelTransform(_latterLabel, CorgiColor.GetColoredText(_latterLabelColor, _latterText), ref localPosX);
			}
			
			// The last element also added a trailing _spacingX, removed here to get the row's true
			// width.
			float diff = localPosX - _spacingX;
			// Example: labels 60 and 40 wide, icon 20, spacing 5 give localPosX 135 and diff 130;
			// with _maxWidth 100, ShrinkContents is asked to remove 30.
			if(_maxWidth > 0 && diff > _maxWidth)
			{
				diff = ShrinkContents(diff - _maxWidth);
			}
			
			if(transform != null)
			{
				// Shifts the row left by half its width so it is centred on _offsetX; a row 100
				// wide sits at _offsetX - 50.
				transform.SetLocalPositionX(_offsetX + diff * -0.5f);
			}
		}
		
		public void SetButtonComponent(UIButton button)
		{
			_buttonComp = button;
		}

		/// <summary>
		/// Returns null while static strings are unloaded or the localizer is already disabled;
		/// plain labels return their text unless it starts with "$".
		/// </summary>
		private string GetTextFromUILabel(UILabel label)
		{
			if(label == null)
			{
				return null;
			}
			
			string result = null;
			
			UILabelLocalize labelLocalize = label.GetComponent<UILabelLocalize>();
			if(labelLocalize != null)
			{
				if(!labelLocalize.isDisable && CorgiStaticStringData.Instance.IsLoaded())
				{
					result = CorgiStaticStringData.Instance.GetString(labelLocalize.stringType, labelLocalize.key);
					// Marks the localizer as used so it is read only once; the caller keeps the
					// result in _formerText or _latterText.
					labelLocalize.isDisable = true;
				}
			}
			else 
			{
				result = label.text;
				if(!string.IsNullOrEmpty(result) && result.StartsWith("$"))
				{
					result = null;
				}
			}
			
			return result;	
		}
		
		public void SetFormerText(string text)
		{
			 FormerText = text;
		}
		
		public void SetFormerText(LangStringType stringType, string key)
		{
			 FormerText = CorgiStaticStringData.Instance.GetString(stringType, key);
		}
		
		public void SetLatterText(string text)
		{
			LatterText = text;
		}
		
		public void SetLatterText(LangStringType stringType, string key)
		{
			LatterText = CorgiStaticStringData.Instance.GetString(stringType, key);
		}		
		
		/// <summary>
		/// Places a non-empty label at localPosX and advances past its width plus spacing; empty
		/// text clears the label and takes no space.
		/// </summary>
		protected void SetLabelTransform(UILabel uiLabel, string labelText, ref float localPosX)
		{
			if(uiLabel != null)
			{				
				if(!string.IsNullOrEmpty(labelText))
				{
					uiLabel.transform.SetLocalPositionX(localPosX);
					uiLabel.text = labelText;
					localPosX += uiLabel.width + _spacingX;
				}else{
					uiLabel.text = null;
				}
			}
		}
		
		/// <summary>
		/// Places the icon for _resourceType at localPosX at native pixel size, then advances past
		/// it.
		/// </summary>
		protected void SetSpriteTransform(ref float localPosX)
		{
			if(_resourceSprite != null)
			{
				_resourceSprite.transform.SetLocalPositionX(localPosX);
				_resourceSprite.spriteName = SpriteNameStringHelper.GetResourceSprite(_resourceType);
				_resourceSprite.MakePixelPerfect();
				localPosX += _resourceSprite.width + _spacingX;
			}
		}
		
		/// <summary>
		/// Cuts both labels by the same fraction of their combined width so the row loses diff
		/// units. It re-lays the row from 0 with ShrinkContent overflow and returns the new width
		/// without trailing spacing. With 60 and 40 wide labels and diff 30, the widths become 42
		/// and 28, giving 100.
		/// </summary>
		protected float ShrinkContents(float diff)
		{			
			float localPosX = 0.0f;
			float former = (_formerLabel != null) ? _formerLabel.width : 0.0f;
			float latter = (_latterLabel != null) ? _latterLabel.width : 0.0f;

			if(_formerLabel != null)
			{
				_formerLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
				_formerLabel.width = (int)Mathf.Ceil(former * (1 - diff / (former + latter)));
				_formerLabel.transform.SetLocalPositionX(localPosX);
				localPosX = _formerLabel.width + _spacingX;
			}
			
			if(_resourceSprite != null)
			{
				_resourceSprite.transform.SetLocalPositionX(localPosX);
				localPosX += _resourceSprite.width + _spacingX;
			}
			
			if(_latterLabel != null)
			{
				_latterLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
				_latterLabel.width = (int)Mathf.Ceil(latter * (1 - diff / (former + latter)));
				_latterLabel.transform.SetLocalPositionX(localPosX);
				localPosX += _latterLabel.width;
			}
			
			return localPosX;
		}
		
		/// <summary>
		/// Gem-priced buttons stay enabled even when short, so the click reaches ResourceButton's
		/// gem-shop redirect; a false external condition disables any button.
		/// </summary>
		protected void SetEnableButton(bool isEnabled)
		{
			if(_buttonComp != null)
			{
				if(_externalCondition)
				{
					_buttonComp.isEnabled = (_resourceType != ResourceType.Gem) ? isEnabled : true;
				}else{
					_buttonComp.isEnabled = false;
				}
			}
		}
		
		/// <summary>
		/// Observer callback from Player; updates for other resource types are ignored.
		/// </summary>
		public void OnResourceUpdate(ResourceType resType, int from, int to)
		{
			if(resType != _resourceType)
			{
				return;
			}
			CheckResource();
		}
		
		/// <summary>
		/// False without a Player or for types other than Gold, Gem and FP; true during a forced
		/// tutorial step. Example: 9 gold against 10 required is false, 10 is true.
		/// </summary>
		public bool HaveEnoughResource()
		{
			if(Player.Instance == null)
			{
				return false;
			}
			if(TutorialManager.Instance.IsForceProgressing)
			{
				return true;
			}
			
			int playerResource = 0;
			switch(_resourceType)
			{
				case ResourceType.Gold:
				{ 
					playerResource = Player.Instance.Gold;
					break;
				}
				case ResourceType.Gem:
				{
					playerResource = Player.Instance.Gem;
					break;
				}
				case ResourceType.FP:
				{
					playerResource = Player.Instance.Fp;
					break;
				}
				default:
					return false;
			}
			return (playerResource < _requiredResource) ? false : true;
		}
				
		/// <summary>
		/// Clearing _isSet makes CheckResource restyle even when the result is unchanged.
		/// </summary>
		private void CheckResourceNow()
		{
			_isSet = false;
			CheckResource();			
		}
		
		public void CheckResource()
		{			
			bool resourceResult = HaveEnoughResource();
						
			// Only a changed result or a forced recheck restyles and relays; repeated updates with
			// the same outcome do nothing.
			if(_isResourceEnough != resourceResult || !_isSet)
			{
				_isSet = true;
				_isResourceEnough = resourceResult;
				if(_isResourceEnough)
				{
					OnEnoughResource();
				}else{
					OnInsufficientResource();
				}
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gem prices are never shown as short: no disabled colours and no disabling, matching
		/// SetEnableButton.
		/// </summary>
		protected virtual void OnInsufficientResource()
		{
			if(_resourceType == ResourceType.Gem)
			{
				return;
			}
			
			_formerLabelColor = _disabledFormerLabelColor;
			_latterLabelColor = _disabledLatterLabelColor;
			
			if(_setButtonEnable)
			{
				SetEnableButton(false);
			}
		}
		
		protected virtual void OnEnoughResource()
		{
			_formerLabelColor = _normalFormerLabelColor;
			_latterLabelColor = _normalLatterLabelColor;
			
			if(_setButtonEnable)
			{
				SetEnableButton(true);
			}
		}		
	}
}
