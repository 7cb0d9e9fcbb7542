/*
 * Base behaviour for a clickable NGUI slot. It manages an icon on BaseButton's child sprite, a
 * grade background, a selection highlight, disable and indicator covers, and a cooldown label.
 * Start calls Init, which clears a slot with no icon yet and pushes the stored enabled state to
 * the buttons. A subclass may call Init earlier itself; the _initialzied flag makes later calls
 * return at once. SetIcon and SetSkinFeatIcon find and cache the button's "Sprite" child on first
 * use and record the name in _iconName. The click and hover handlers are empty virtual methods for
 * subclasses to override.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

namespace Corgi.UI
{
    public class BaseSlot : MonoBehaviour
    {
        public UIButton     BaseButton;
        public UIButton     TooltipButton;
        public UISprite     SlotBG;
        public UISprite     SelectionSprite;
        public GameObject   SelectionObject;

        public UISprite     DisableCoverSprite;
        public UISprite     IndicatorCoverSprite;
        public UILabel      CoolTimeLabel;
        /// <summary>
        /// When true, SetIcon and SetSkinFeatIcon only record the name and leave the button's
        /// sprite unchanged.
        /// </summary>
        public bool         DisableButtonSpriteChange = false;
        public bool         EmphasizeAfterUpdate;
        public bool         ShowTooltipWhenDisabled = true;

        /// <summary>
        /// Found lazily from BaseButton's "Sprite" child by GetButtonSprite and kept for later
        /// calls.
        /// </summary>
        protected UISprite      _buttonSprite;
        protected int           _slotIndex = 0;
        protected string        _iconName = null;
        protected bool          _isSelected = false;
        protected bool          _isEnabled = true;
        protected bool          _initialzied = false;
        protected StringBuilder sb = new StringBuilder();

        public int SlotIndex
        {
            get { return _slotIndex; }
            set { _slotIndex = value; }
        }
        
        public string IconName
        {
            get { return _iconName; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Setting refreshes the selection visuals at once through SetSelection.
            set
            {
                _isSelected = value;
                SetSelection();
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            // Init assigns this property to itself, so a value stored before Start is applied to
            // the buttons.
            set
            {
                _isEnabled = value;
                if (BaseButton != null)
                    BaseButton.isEnabled = value;

                if (TooltipButton != null)
                    TooltipButton.isEnabled = (!value && !value && ShowTooltipWhenDisabled == false) ? false : true;
            }
        }

        /// <summary>
        /// Reads null when no SlotBG is assigned; writes are then ignored.
        /// </summary>
        protected string SlotBGSpriteName
        {
            get { return SlotBG != null ? SlotBG.spriteName : null; }
            set
            {
                if (SlotBG != null)
                    SlotBG.spriteName = value;
            }
        }

        /// <summary>
        /// Cooldown wins over the cannot-act state: with inCoolTime true, the cooldown cover shows
        /// whatever canAction is. The cover is hidden only when canAction is true and there is no
        /// cooldown.
        /// </summary>
        public void SetDisableType(bool canAction, bool inCoolTime)
        {
            if (DisableCoverSprite != null)
            {
                if (inCoolTime)
                {
                    DisableCoverSprite.spriteName = CorgiConst.SLOT_DISABLE_COOLTIME;
                    DisableCoverSprite.alpha = 1f;
                    DisableCoverSprite.gameObject.SetActive(true);
                }
                else if (!canAction)
                {
                    DisableCoverSprite.spriteName = CorgiConst.SLOT_DISABLE_CANNOT_ACTION;
                    DisableCoverSprite.alpha = 1f;
                    DisableCoverSprite.gameObject.SetActive(true);
                }
                else
                {
                    DisableCoverSprite.gameObject.SetActive(false);
                }
            }
        }

        protected virtual void Awake()
        {
        }

        protected void Start()
        {
            Init();
        }

        protected void Init()
        {
            if (_initialzied)
                return;

            // A slot whose icon was set before Start keeps it; only a slot with no icon is
            // cleared.
            if( _iconName == null)
            {
                Clear();
            }

            IsEnabled = _isEnabled;

            _initialzied = true;

            if( SelectionSprite != null)
            {
                // Fixed depth 30 so the selection frame draws above widgets with lower depth.
                SelectionSprite.depth = 30;
            }
        }

        public virtual void Clear()
        {
            SetIcon(null);

            IsSelected = false;

            SetIndicatorCoverAlpha(0);

        }

        /// <summary>
        /// Tweens the scale from startScale to 1 over 0.3 s after the delay, with bounce easing,
        /// applied through OnScaleUpdate.
        /// </summary>
        public void Emphasize(float startScale, float delay)
        {
            LeanTween.value(gameObject,
                            (v) => OnScaleUpdate(v),
                            startScale, 1.0f, 0.3f)
                        .setDelay(delay)
                        .setEase(LeanTweenType.easeOutBounce);
        }

        public void ShowEquipEffect( CorgiLayer corgiLayer)
        {
            StartCoroutine(CrtShowEquipEffect(corgiLayer));
        }

        /// <summary>
        /// Waits for the pooled effect resource, places an instance at the slot on the given layer,
        /// and returns it to the pool after 2 seconds. With no resource stack, the coroutine ends
        /// at once.
        /// </summary>
        System.Collections.IEnumerator CrtShowEquipEffect(CorgiLayer corgiLayer)
        {
            Corgi.GameLogic.IResourcesStack resStack = Corgi.GameLogic.ResourcePool.instance.GetResourcesStack(CorgiConst.EQUIP_CHANGE_EFFECT_PATH, Corgi.GameLogic.ResourcePool.eLoadType.E_SYNC_LOAD);
            if (null == resStack)
                yield break;
            
            while (resStack.IsDone == false)
                yield return 0;

            var effectGO = resStack.Alloc();
            if (effectGO != null)
            {
                CorgiArtTools.SetLayer(effectGO, corgiLayer);
                // Deactivating then activating fires OnDisable and OnEnable, so a pooled instance
                // that comes back already active still restarts.
                effectGO.SetActive(false);
                effectGO.SetActive(true);
                effectGO.transform.position = this.transform.position;
                yield return new WaitForSeconds(2f);
                resStack.Release(effectGO);
            }
        }

        public void OnScaleUpdate(float scale)
        {
            this.transform.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// A null or empty name clears the button's normalSprite. Other names are lower-cased for
        /// normalSprite, while the atlas lookup gets the name as passed.
        /// </summary>
        public void SetIcon(string iconName)
        {
            _iconName = iconName;

            if (BaseButton != null && DisableButtonSpriteChange == false)
            {
                if (_buttonSprite == null)
                {
                    _buttonSprite = GetButtonSprite();
                }

                if (_buttonSprite != null)
                {
                    var ret = UIAtlasManager.Instance.SetIconSprite(_buttonSprite, iconName);
                    if (!string.IsNullOrEmpty(iconName))
                    {
                        BaseButton.normalSprite = iconName.ToLower();
                    }
                    else
                    {
                        BaseButton.normalSprite = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as SetIcon, but the sprite comes from the unit portrait atlas.
        /// </summary>
        public void SetSkinFeatIcon(string iconName)
        {
            _iconName = iconName;

            if (BaseButton != null && DisableButtonSpriteChange == false)
            {
                if (_buttonSprite == null)
                {
                    _buttonSprite = GetButtonSprite();
                }

                if (_buttonSprite != null)
                {
                    var ret = UIAtlasManager.Instance.SetUISprite(_buttonSprite, CorgiConst.UNIT_PORTRAIT, iconName);
                    if (!string.IsNullOrEmpty(iconName))
                    {
                        BaseButton.normalSprite = iconName.ToLower();
                    }
                    else
                    {
                        BaseButton.normalSprite = null;
                    }
                }
            }
        }

        /// <summary>
        /// Expects a child named "Sprite" and returns null without one. BaseButton must be set,
        /// which both callers check first.
        /// </summary>
        protected UISprite GetButtonSprite( )
        {
            var buttonSpriteGO = BaseButton.transform.Find("Sprite");
            if (buttonSpriteGO != null)
            {
                return buttonSpriteGO.GetComponent<UISprite>();
            }

            return null;
        }
        
        public void SetCoolTime(int curCoolTime)
        {
            if (CoolTimeLabel != null)
            {
                // Zero or negative clears the label: 3 shows "3" and 0 shows nothing.
                CoolTimeLabel.text = curCoolTime <= 0 ? string.Empty : CorgiString.Format("{0}", curCoolTime);
            }
        }

        protected void SetSelection()
        {
            if (SelectionSprite != null)
            {
                // Alpha is forced to 1 each time; visibility is controlled only through the active
                // state.
                SelectionSprite.alpha = 1f;
                SelectionSprite.gameObject.SetActive(IsSelected);
            }

            if (SelectionObject != null)
            {
                SelectionObject.SetActive(IsSelected ? true : false);
            }
        }

        public void SetIndicatorCoverAlpha(float alpha)
        {
            if( IndicatorCoverSprite != null)
            {
                IndicatorCoverSprite.alpha = alpha;
            }
        }

        public virtual void OnClickSlot(int buttonId)
        {
        }

        public virtual void OnMouseOverSlot(int buttonId)
        {
        }

        public virtual void OnMouseOutSlot(int buttonId)
        {
        }

    }
}
