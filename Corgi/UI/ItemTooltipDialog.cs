/*
 * Shows a single tooltip dialog for many kinds of game items: equipment, skills, relics,
 * consumables, shop entries and passive-skill conditions. Each SetTooltip overload first calls
 * Clear to reset every widget and flag, then fills the title, info and description labels, the
 * icon slot and any optional panels, and usually ends with AdjustBgHeight. AdjustBgHeight grows
 * the background from its Awake-time height according to the text heights and the flags the
 * overloads set, caps it, and sizes the scrollable set-description area to match. Open picks the
 * button layout: plain OK, gacha result, suggest-equip, mail reward or token buy, and Close fires
 * the pending callbacks once and clears them. Callers assign the public delegates before the
 * matching button can be pressed.
 */
using UnityEngine;
using Corgi.GameLogic;
using Corgi.Spec;

/// <summary>
/// Declaration order carries meaning here: OpenGachaResult and SetVip compare values against Skill,
/// so Gold, FortunePoint and Gem (0 to 2) fall in one group and Skill, Equip, Relic and SoulStone
/// (3 to 6) in the other.
/// </summary>
public enum GachaType
{
    Gold,
    FortunePoint,
    Gem,
    Skill,
    Equip,
    Relic,
    SoulStone,
}

namespace Corgi.UI
{
/// <summary>
/// Only one content layout is live at a time, because every filling method starts from Clear; the
/// mode flags below decide how tall the background becomes.
/// </summary>
public class ItemTooltipDialog : DialogBase
{
    #region Delegate declaration

    /// <summary>
    /// A parameterless callback type shared by every button hook on this dialog.
    /// </summary>
    public delegate void OnOkButtonCallback();
    
    #endregion Delegate declaration

    #region Public variables

    /// <summary>
    /// Runs at most once per setting: both OnClickOkButton and Close null it after invoking it.
    /// </summary>
    public OnOkButtonCallback onClickOk;
    /// <summary>
    /// Invoked after the gacha "one more" button closes the dialog through the base class, so
    /// onClickOk and the achievement checks are skipped.
    /// </summary>
    public OnOkButtonCallback onOneMoreClick;

    /// <summary>
    /// Called from the suggest-equip confirm button, which closes through the base class so the
    /// cancel hook is not fired as well.
    /// </summary>
    public OnOkButtonCallback onEquipBindClickOk;
    /// <summary>
    /// Fired by the cancel button, and also by Close when the dialog is still in suggest-equip
    /// mode; Close then nulls both bind hooks.
    /// </summary>
    public OnOkButtonCallback onEquipBindClickCancel;

    /// <summary>
    /// Invoked after the token buy button closes the dialog through the base class.
    /// </summary>
    public OnOkButtonCallback onTokenBuyClick;

    /// <summary>
    /// Paging hooks for the passive-condition view; Clear nulls both, so callers must set them
    /// again after each SetTooltipForPassiveCondition.
    /// </summary>
    public OnOkButtonCallback onClickPassiveInfoNext;
    public OnOkButtonCallback onClickPassiveInfoPrev;
    
    public UILabel TextInfoLabel;
    public UILabel TextDescLabel;
    public UILabel TextSetDescLabel;
    public UILabel TextSkillGradeLabel;
    public UILabel TextBindLabel;
    public UISprite BindSprite;
    public UIPanel TextSetDescScrollView;
    public BoxCollider TextSetDescCollider;

    public SkillTurnCostInfo skillTurnCostInfo;
    public RelicTurnCostInfo relicTurnCostInfo;

    public InventorySlot TooltipSlot;
    public CharacterIconList characterIconList;

    public UILabel JewelEffectLabel;
    public UISprite JewelIcon;

    public UIAnchor anchorOkButton;
    public UIAnchor anchorGemGachaResultButton;
    public UIAnchor anchorFpGachaResultButton;
    public UIAnchor anchorSuggestEquipButton;
    public UIAnchor anchorMailRewardGet;
    public UIAnchor anchorTokenBuyButton;
    public UIAnchor anchorPassiveConditionInfo;


    public ResourceButton oneMoreGachaButton;
    public UILabel mailRewardGetDescLabel;

    public UIButtonIDEx tokenBuyButton;

    public GameObject groupVipTag;
    public UILabel labelVipBonus;

    public UITabPassiveSkill passiveState;

    public GameObject equipBalloonGuide;
    public GameObject skillBalloonGuide;

    public UIButton commentButton;

    public GameObject jewelSlot;
    public UISprite jewelSprite;

    public SoulStoneToolTip soulStoneToolTip;
    public GameObject AddSlot;
    public UISprite AddSlotSprite;

    public UITable descTable;

    #endregion Public variables

    #region Private variables

    /// <summary>
    /// Backing fields for the text properties; they keep the last value even when the matching
    /// label is not assigned.
    /// </summary>
    string _textInfo;
    string _textDesc;
    string _setTextDesc;
    string _textBindInfo;

    /// <summary>
    /// Sources for the comment-board button; OnClickUserCommentButton checks them in the order
    /// skill book, skill item, relic.
    /// </summary>
    SkillBook _cachedSkillbook;
    SkillItem _cachedSkillItem;
    RelicItem _cachedRelicItem;

    /// <summary>
    /// Background height recorded in Awake; AdjustBgHeight always starts from this value, so
    /// repeated calls do not compound.
    /// </summary>
    int orginBgHeight = 0;
    /// <summary>
    /// Adds 90 to the background in AdjustBgHeight and lets Close fire the cancel hook; set by the
    /// comparison equip overload.
    /// </summary>
    bool _isSuggestEquipMode;
    /// <summary>
    /// Adds the same 90 as suggest mode so the reward description fits.
    /// </summary>
    bool _isMailRewardGet;
    /// <summary>
    /// Set when a jewel or non-TYPE_5 luxury row is shown; AdjustBgHeight then adds the jewel
    /// effect label height plus 30.
    /// </summary>
    bool _isSetJewel;
    /// <summary>
    /// Set when equipment belongs to a set; AdjustBgHeight then adds the set description height
    /// plus 20.
    /// </summary>
    bool _isSetItem;
    /// <summary>
    /// Set when a TYPE_5 item shows a soul stone panel; AdjustBgHeight then adds that panel's total
    /// height.
    /// </summary>
    bool _isSetSoulStone;
    #endregion Private variables

    #region MonoBehaviour functions

    /// <summary>
    /// Hides every optional button group and panel so the dialog starts in its plain state, and
    /// records the unexpanded background height.
    /// </summary>
    protected override void Awake()
    {
        // The widget type is assigned before base.Awake runs.
        CorgiWidgetType = UIWidgetType.ItemTooltip;
        
        base.Awake();

        if (characterIconList != null)
        {
            characterIconList.Init();
        }
        
        if (anchorGemGachaResultButton != null)
        {
            anchorGemGachaResultButton.gameObject.SetActive(false);
        }
        if (anchorFpGachaResultButton != null)
        {
            anchorFpGachaResultButton.gameObject.SetActive(false);
        }
        if (anchorSuggestEquipButton != null)
        {
            anchorSuggestEquipButton.gameObject.SetActive(false);
        }
        if (anchorMailRewardGet != null)
        {
            anchorMailRewardGet.gameObject.SetActive(false);
        }
        if (anchorPassiveConditionInfo != null)
        {
            anchorPassiveConditionInfo.gameObject.SetActive(false);
        }

        if (jewelSlot != null)
        {
            jewelSlot.SetActive(false);
        }

        if (passiveState != null)
        {
            passiveState.gameObject.SetActive(false);
        }

        // Baseline for every later height computation; dialogBG must be assigned by the time Awake
        // runs.
        orginBgHeight = dialogBG.height;
    }

    #endregion MonoBehaviour functions

    #region Interface to access variables

    /// <summary>
    /// Setting updates both the backing field and the label, if one is assigned; reading returns
    /// the stored string, not the label text.
    /// </summary>
    public string TextBindInfo
    {
        set
        {
            _textBindInfo = value;
            if (TextBindLabel != null)
            {
                TextBindLabel.text = value;
            }
        }
        get
        {
            return _textBindInfo;
        }
    }


    /// <summary>
    /// Same pattern as TextBindInfo: the stored value survives a missing label, which lets code
    /// such as TextDesc += read back what it wrote.
    /// </summary>
    public string TextInfo
    {
        set
        {
            _textInfo = value;
            if (TextInfoLabel != null)
            {
                TextInfoLabel.text = value;
            }
        }
        get
        {
            return _textInfo;   
        }
    }
    public string TextDesc
    {
        set
        {
            _textDesc = value;
            if (TextDescLabel != null)
            {
                TextDescLabel.text = value;
            }
        }
        get
        {
            return _textDesc;   
        }
    }
        
    /// <summary>
    /// Unlike the other setters, this one also activates the label object, even when the value is
    /// null. Clear and OnCloseComplete therefore set it first and hide the label afterwards where
    /// needed.
    /// </summary>
    public string SetTextDesc
    {
        set
        {
            _setTextDesc = value;
            if (TextSetDescLabel != null)
            {
                TextSetDescLabel.gameObject.SetActive(true);
                TextSetDescLabel.text = value;
            }
        }
        get
        {
            return _setTextDesc;
        }
    }



    #endregion Interface to access variables

    #region dialog protocol
        
    /// <summary>
    /// Resets every widget, cached item, flag and passive paging hook that any SetTooltip overload
    /// may have touched, so the next overload starts from a known state.
    /// </summary>
    public void Clear()
    {
        // A typed null local is passed into each setter; Title is cleared with the same value.
        string value = null;
        SetTextDesc = value;
        value = null;
        TextDesc = value;
        value = null;
        TextInfo = value;
        Title = value;

        // Must come after SetTextDesc = null above, because that setter reactivates the label.
        if (TextSetDescLabel != null)
        {
            TextSetDescLabel.gameObject.SetActive(false);
        }
        if (TooltipSlot != null)
        {
            TooltipSlot.Clear();
        }
        if (TextInfoLabel != null)
        {
            // Restores the default info width; the skill and skill-book overloads narrow it to 300
            // to make room for the grade label.
            TextInfoLabel.width = 420;
        }

        if (equipBalloonGuide != null)
        {
            equipBalloonGuide.SetActive(false);
        }
        if (skillBalloonGuide != null)
        {
            skillBalloonGuide.SetActive(false);
        }
        if (TextSkillGradeLabel != null)
        {
            TextSkillGradeLabel.enabled = false;
        }

        if (skillTurnCostInfo != null)
        {
            skillTurnCostInfo.IsEnabled = false;
        }
        
        if (relicTurnCostInfo != null)
        {
            relicTurnCostInfo.IsEnabled = false;
        }

        if (characterIconList != null)
        {
            characterIconList.Clear();
        }

        if (commentButton != null)
        {
            commentButton.gameObject.SetActive(false);
        }

        if (anchorPassiveConditionInfo != null)
        {
            anchorPassiveConditionInfo.gameObject.SetActive(false);
        }
        if (passiveState != null)
        {
            passiveState.gameObject.SetActive(false);
        }

        if (soulStoneToolTip != null)
        {
            soulStoneToolTip.gameObject.SetActive(false);
        }

        if (AddSlot != null)
        {
            AddSlot.SetActive(false);
        }

        _cachedSkillbook = null;
        _cachedSkillItem = null;

        onClickPassiveInfoNext = null;
        onClickPassiveInfoPrev = null;

        // An empty string rather than null is written to the bind label; BindSprite below is
        // accessed without a null check, so it must be assigned.
        TextBindInfo = string.Empty;

        BindSprite.alpha = 0.0f;

        // Clearing these flags makes AdjustBgHeight fall back to the description height alone
        // until an overload sets them again.
        _isSuggestEquipMode = false;
        _isMailRewardGet    = false;
        _isSetJewel         = false;
        _isSetItem          = false;
        _isSetSoulStone     = false;

        if (jewelSlot != null)
        {
            jewelSlot.SetActive(false);
        }
    }

        
    /// <summary>
    /// Ignored while the UI camera is dragging, so a drag that ends over an item does not pop the
    /// tooltip. Otherwise it resets to the plain OK layout before the base open starts.
    /// </summary>
    override public void Open()
    {
        if(UICamera.isDragging)
        {
            return;
        }
            
        // Hides the mail reward group, which also runs AdjustBgHeight once with the flags the
        // content setter left.
        SetActiveMailRewardGet(null, false);
        SetActiveSuggestEquipMode(false);
        SetActiveGachaResultMode(false, false);
        SetActiveTokenShopMode(false);

        // Passing -1 casts to a GachaType below Skill, so SetVip hides the VIP tag and returns at
        // once.
        SetVip(false, -1);

        if (TextSetDescScrollView != null)
        {
            // Hides the scrollable set description while opening; OnOpenComplete shows it again
            // once its clip region is sized.
            TextSetDescScrollView.alpha = 0;
        }
        base.Open();
    }

    /// <summary>
    /// Recomputes the layout after the open finishes, so content set after Open, or by overloads
    /// that skip AdjustBgHeight, still gets a fitted background.
    /// </summary>
    protected override void OnOpenComplete()
    {

        AdjustBgHeight();

        if (TextSetDescScrollView != null)
        {
            TextSetDescScrollView.alpha = 1;
        }

        base.OnOpenComplete();
    }


    /// <summary>
    /// Shows a gacha result with a "one more" button. Types 0 to 2 (Gold, FortunePoint, Gem) pick
    /// the FortunePoint-side button anchor, and types 3 and above pick the Gem-side anchor; for
    /// example, 4 (Equip) selects anchorGemGachaResultButton.
    /// </summary>
    public void OpenGachaResult(int lastGachaType)
    {
        Open();
        if ((GachaType)lastGachaType < GachaType.Skill)
        {
            SetActiveGachaResultMode(true, false);
        }
        else
        {
            SetActiveGachaResultMode(true, true);
        }

        // Fills the VIP tag and the discounted price of the next pull; types below Skill leave the
        // tag hidden.
        SetVip(true, lastGachaType);

        SoundHelper.PlayUISound("sound_ui_gacha_result");
    }

    /// <summary>
    /// Open restores the OK anchor, so it is hidden again here after the suggest-equip buttons are
    /// shown.
    /// </summary>
    public void OpenSuggestEquip()
    {
        Open();
        SetActiveSuggestEquipMode(true);

        // just for safty
        if (anchorOkButton != null)
        {
            anchorOkButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The caller is expected to call SetActiveMailRewardGet separately, since Open has just reset
    /// it to hidden.
    /// </summary>
    public void OpenMailRewardGet()
    {
        Open();

        // just for safty
        if (anchorOkButton != null)
        {
            anchorOkButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the buy button with the token's icon, the amount as its label and its enabled state
    /// taken from canPurchase, and hides the OK button.
    /// </summary>
    public void OpenTokenShopMode(long tokenCode, int tokenAmount, bool canPurchase )
    {
        Open();
        SetActiveTokenShopMode(true, tokenCode, tokenAmount, canPurchase);

        // just for safty
        if (anchorOkButton != null)
        {
            anchorOkButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the base close first, then fires onClickOk once and clears it. In suggest-equip mode it
    /// also fires the cancel hook and clears both bind hooks, and finally lets GamePhaseManager
    /// show any pending achievement or feat popups.
    /// </summary>
    public override void Close()
    {
        base.Close();

        if (onClickOk != null)
        {
            onClickOk();
            onClickOk = null;
        }
        
        if (_isSuggestEquipMode && onEquipBindClickCancel != null )
        {
            onEquipBindClickCancel();

            onEquipBindClickCancel = null;
            onEquipBindClickOk = null;
        }
        
        GamePhaseManager.Instance.CheckAndShowAccomplishAchievement();
        GamePhaseManager.Instance.CheckAndShowAccomplishFeats();
    }

    protected override void OnCloseComplete()
    {
        base.OnCloseComplete();
        SetTextDesc = null;
    }
    #endregion dialog protocol

    #region Event callback

    /// <summary>
    /// onClickOk is invoked and nulled before Close, so Close finds it null and does not call it a
    /// second time.
    /// </summary>
    public void OnClickOkButton()
    {
        if (onClickOk == null)
        {
            Close();
        }
        else
        {
            onClickOk();
            onClickOk = null;
            Close();
        }
    }
    
    /// <summary>
    /// Closes through the base class, so onClickOk, the suggest-equip cancel and the achievement
    /// checks in this class's Close do not run. onOneMoreClick is left set for repeated pulls.
    /// </summary>
    public void OnClickGachaOneMoreButton()
    {
        base.Close();

        if (onOneMoreClick != null)
        {
            onOneMoreClick();
        }
    }

    /// <summary>
    /// The base close skips this class's Close, so the cancel hook is not fired after a confirm;
    /// the bind hooks stay assigned.
    /// </summary>
    public void OnClickEquipBindOkButton()
    {
        base.Close();

        if (onEquipBindClickOk != null)
        {
            onEquipBindClickOk();
        }
    }

    public void OnClickEquipBindCancelButton()
    {
        base.Close();

        if (onEquipBindClickCancel != null)
        {
            onEquipBindClickCancel();
        }
    }

    public void OnClickTokenBuyButton()
    {
        base.Close();

        if (onTokenBuyClick != null)
        {
            onTokenBuyClick();
        }
    }


    /// <summary>
    /// Opens the comment board for whichever item was cached last, by checking the skill book
    /// first, then the skill item, then the relic. A relic is only used when its skill code is
    /// positive and resolves to a skill spec, and then its base skill code keys the "relic" board.
    /// </summary>
    public void OnClickUserCommentButton()
    {
        var dialog = GamePhaseManager.Instance.GetCommentBoardDialog();

        if (dialog != null)
        {
            if(_cachedSkillbook != null)
            {
                dialog.SetBoard("skill", _cachedSkillbook.BaseSkillCode);
                dialog.Open();
            }
            else if(_cachedSkillItem != null)
            {
                dialog.SetBoard("skill", _cachedSkillItem.BaseSkillCode);
                dialog.Open();
            }
            else if(_cachedRelicItem != null)
            {
                long relicSkillCode = _cachedRelicItem.RelicSkill;
                if(relicSkillCode > 0)
                {
                    SpecSkillInfo specSkill = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", relicSkillCode);
                    if(specSkill != null)
                    {
                        dialog.SetBoard("relic", specSkill.baseSkillCode);
                        dialog.Open();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Does nothing when no paging hook is set, which is the case after every Clear.
    /// </summary>
    public void OnClickPassiveInfoNextButton()
    {
        if (onClickPassiveInfoNext != null)
        {
            onClickPassiveInfoNext();
        }
    }
    public void OnClickPassiveInfoPrevButton()
    {
        if (onClickPassiveInfoPrev != null)
        {
            onClickPassiveInfoPrev();
        }
    }
    #endregion Event callback

    #region Private functions for inner control

    /// <summary>
    /// Always hides the VIP tag first, so any call that returns early leaves it hidden. For Skill,
    /// Equip and Relic it reads the gem price, subtracts the VIP continue discount and writes the
    /// result onto the one-more button; for example, a price of 100 with a discount of 10 shows 90.
    /// SoulStone matches none of the price keys, so its price starts at 0 before the discount.
    /// </summary>
    void SetVip(bool isActive, int gachaType)
    {
        if (groupVipTag != null)
        {
            groupVipTag.SetActive(false);
        }

        // Covers Gold, FortunePoint, Gem and the -1 passed by Open.
        if((GachaType)gachaType < GachaType.Skill)
        {
            return;
        }

        if (groupVipTag != null)
        {
            if (isActive)
            {
                int gachaPrice = 0;
                if (gachaType == (int)GachaType.Skill)
                {
                    gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopGemSkillCost");
                }
                else if (gachaType == (int)GachaType.Equip)
                {
                    gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopGemEquipCost");
                }
                else if (gachaType == (int)GachaType.Relic)
                {
                    gachaPrice = CorgiStaticData.Instance.GetShopGachaPrice("shopGemRelicCost");
                }


                groupVipTag.SetActive(true);

                // The discount comes from the player's current VIP type; with no spec the label
                // keeps its old text and the full price is used.
                SpecVipBonusInfo specVip = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);

                if (specVip != null && labelVipBonus != null)
                {
                    labelVipBonus.text = "-" + specVip.gachaContinueDiscount.ToString();
                }

                // set discount
                if (specVip != null)
                {
                    gachaPrice -= specVip.gachaContinueDiscount;
                }

                if (oneMoreGachaButton != null)
                {
                    oneMoreGachaButton.FormerText = GameDataString.GetString("Gacha");
                    oneMoreGachaButton.RequiredResource = gachaPrice;
                    oneMoreGachaButton.LatterText = gachaPrice.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Either the OK anchor or exactly one gacha result anchor ends up active. The three anchors
    /// are used without null checks, so all must be assigned.
    /// </summary>
    void SetActiveGachaResultMode(bool isTrue, bool isGem)
    {
        anchorOkButton.gameObject.SetActive(false);
        anchorGemGachaResultButton.gameObject.SetActive(false);
        anchorFpGachaResultButton.gameObject.SetActive(false);

        if (isTrue)
        {
            if (isGem)
            {
                anchorGemGachaResultButton.gameObject.SetActive(true);
            }
            else
            {
                anchorFpGachaResultButton.gameObject.SetActive(true);
            }
        }
        else
        {
            anchorOkButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Toggles only the suggest-equip button group; _isSuggestEquipMode is set separately by the
    /// comparison equip overload.
    /// </summary>
    public void SetActiveSuggestEquipMode(bool isTrue)
    {
        if (anchorSuggestEquipButton != null)
        {
            anchorSuggestEquipButton.gameObject.SetActive(isTrue);
        }
    }


    /// <summary>
    /// The defaults let Open hide the buy group with a single argument. When shown, an unknown
    /// token code falls back to CorgiConst.NULL_SPRITE for the icon.
    /// </summary>
    void SetActiveTokenShopMode(bool isActive, long tokenCode = 0, int tokenAmount = 0, bool canPurchase = false)
    {
        if (anchorTokenBuyButton != null)
        {
            anchorTokenBuyButton.gameObject.SetActive(isActive);

            if (isActive)
            {
                if (tokenBuyButton != null)
                {
                    SpecItemInfo specItem = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", tokenCode);
                    // change code to icon name
                    string iconName = specItem == null ? CorgiConst.NULL_SPRITE : specItem.iconName;

                    tokenBuyButton.Label = tokenAmount.ToString();
                    tokenBuyButton.IconName = iconName;
                    tokenBuyButton.IsEnabled = canPurchase;
                }
            }
        }
    }

    /// <summary>
    /// Sets the flag before adjusting, so the 90 extra pixels are included or removed right away;
    /// desc is written even when null.
    /// </summary>
    public void SetActiveMailRewardGet(string desc, bool active)
    {
        _isMailRewardGet = active;

        if (anchorMailRewardGet != null)
        {
            anchorMailRewardGet.gameObject.SetActive(active);
        }

        if (mailRewardGetDescLabel != null)
        {
            mailRewardGetDescLabel.text = desc;
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Computes the background and scroll-area size from the current label heights and mode flags.
    /// It starts from orginBgHeight at the origin, re-lays out descTable so label heights are
    /// current, then adds the heights and clamps.
    /// </summary>
    void AdjustBgHeight()
    {
        // Resetting position and height first keeps repeated calls from stacking earlier offsets.
        transform.localPosition = Vector3.zero;
        Height = orginBgHeight;

        descTable.Reposition();

        int heightExpand = 0;
        int BgAdjust = 0;

        // A description under 30 pixels still reserves 60, so short text does not collapse the
        // body.
        if (TextDescLabel.height < 30)
        {
            heightExpand += 60;
        }
        else
        {
            heightExpand += TextDescLabel.height;
        }

        if (_isSetItem)
        {
           heightExpand += TextSetDescLabel.height + 20;
        }

        if (_isSetJewel)
        {
            heightExpand += JewelEffectLabel.height + 30;
        }

        if (_isSetSoulStone)
        {
            heightExpand += soulStoneToolTip.GetTotalHeight();
        }

        if (_isSuggestEquipMode || _isMailRewardGet)
        {
            heightExpand += 90;
        }

        // Capped at 1240. For example, a base of 400 with 1000 of expansion gives 1400, so
        // BgAdjust is (1400 - 1240) / 2 = 80 and the height becomes 1240.
        int totalBgHeight = orginBgHeight + heightExpand;
        if (totalBgHeight > 1240)
        {
            BgAdjust = (totalBgHeight - 1240)/2;
            totalBgHeight = 1240;
        }
        
        Height = totalBgHeight;

        if (heightExpand > 0)
        {
            // set by the height of text
            if (dialogBody != null)
            {
                // Shifts the body up by half the added height, less BgAdjust; with the numbers
                // above the offset is 1000 / 2 - 80 = 420. Without a dialogBody the whole dialog
                // moves instead.
                dialogBody.localPosition = new Vector3(0, heightExpand / 2 - BgAdjust, 0);
            }
            else
            {
                transform.localPosition = new Vector3(0, heightExpand / 2 - BgAdjust, 0);
            }
        }
        
        // The scroll viewport is capped at 850, so longer content scrolls instead of growing
        // further.
        float descHeight = (float)heightExpand;
        if (descHeight > 850.0f)
        {
            descHeight = 850.0f;
        }

        // The clip region is centred half its height below the panel origin, 600 wide and 35
        // taller than descHeight; the collider matches it so drags inside the visible area scroll
        // it. TextSetDescScrollView and TextSetDescCollider are used without null checks.
        TextSetDescScrollView.baseClipRegion = new Vector4(0, -(descHeight / 2), 600f, descHeight + 35f);
        TextSetDescCollider.center = new Vector3(30f, -(descHeight / 2), 0f);
        TextSetDescCollider.size = new Vector3(450f, descHeight, 1f);

        // Returns the scroll view to the top after its region changes.
        TextSetDescScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    #endregion Private functions for inner control

    #region Interface of tooltip

    /// <summary>
    /// Shop stamina potions have no inventory item, so the label, description and icon name are
    /// taken straight from the shop spec; Title stays cleared.
    /// </summary>
    public void SetTooltip(SpecShopStaminaPotionInfo specShopStaminaInfo)
    {
        Clear();

        if (specShopStaminaInfo == null)
        {
            return;
        }
        
        TextInfo = specShopStaminaInfo.label;
        TextDesc = specShopStaminaInfo.desc;

        if (TooltipSlot != null)
        {
            TooltipSlot.SetIcon(specShopStaminaInfo.icon);
        }
        AdjustBgHeight();
    }

    public void SetTooltip(SpecShopTicketSetInfo specShopTicketInfo)
    {
        Clear();

        if (specShopTicketInfo == null)
        {
            return;
        }
        
        TextInfo = specShopTicketInfo.label;
        TextDesc = specShopTicketInfo.desc;

        if (TooltipSlot != null)
        {
            TooltipSlot.SetIcon(specShopTicketInfo.icon);
        }
        AdjustBgHeight();
    }
    
    /// <summary>
    /// Builds a temporary skill item from the scroll's code and reuses the SkillItem overload,
    /// which also caches it for the comment button.
    /// </summary>
    public void SetTooltip(SpecSkillScrollInfo specSkillScrollInfo)
    {
        SkillItem skillItem = new SkillItem();
        skillItem.Load(specSkillScrollInfo.Code);
        SetTooltip(skillItem);
    }
    
    /// <summary>
    /// Loads a temporary equip item from the spec code; the EquipItem overload does not call
    /// AdjustBgHeight, so the height is set when the dialog finishes opening.
    /// </summary>
    public void SetTooltip(SpecEquipInfo equipInfo)
    {
        EquipItem equipItem = new EquipItem();
        equipItem.Load(equipInfo.Code);
        SetTooltip(equipItem);
    }


    /// <summary>
    /// Turns a static item spec into a freshly loaded inventory item of the matching class and
    /// forwards it. Types without a case, such as equipment, skills and relics, only log an error
    /// and leave the dialog as it was.
    /// </summary>
    public void SetTooltip(SpecItemInfo specItemInfo)
    {
        switch (specItemInfo.itemType)
        {
        case InventoryItemType.Dust:
            DustItem dustItem = new DustItem();
            dustItem.Load(specItemInfo.code);
            SetTooltip(dustItem);
            break;
        case InventoryItemType.Scroll:
            ScrollItem scrollItem = new ScrollItem();
            scrollItem.Load(specItemInfo.code);
            // The cast selects the IInventoryItem overload, which dispatches on the scroll's own
            // ItemType.
            SetTooltip((IInventoryItem)scrollItem);
            break;
        case InventoryItemType.Token:
            TokenItem tokenItem = new TokenItem();
            tokenItem.Load(specItemInfo.code);
            SetTooltip(tokenItem);
            break;
        case InventoryItemType.Essence:
            EssenceItem essenceItem = new EssenceItem();
            essenceItem.Load(specItemInfo.code);
            SetTooltip(essenceItem);
            break;
        case InventoryItemType.Enhancer:
            EnhancerItem enhanceItem = new EnhancerItem();
            enhanceItem.Load(specItemInfo.code);
            SetTooltip(enhanceItem);
            break;
        case InventoryItemType.Summons:
            SummonItem summonItem = new SummonItem();
            summonItem.Load(specItemInfo.code);
            SetTooltip(summonItem);
            break;
        case InventoryItemType.Jewel:
            JewelItem jewelItem = new JewelItem();
            jewelItem.Load(specItemInfo.code);
            SetTooltip(jewelItem);
            break;
        case InventoryItemType.Luxury:
            LuxuryItem luxuryItem = new LuxuryItem();
            luxuryItem.Load(specItemInfo.code);
            SetTooltip(luxuryItem);
            break;
        case InventoryItemType.Boost:
            BoostItem boostItem = new BoostItem();
            boostItem.Load(specItemInfo.code);
            SetTooltip(boostItem);
            break;
        case InventoryItemType.Stamina:
            StaminaItem staminaItem = new StaminaItem();
            staminaItem.Load(specItemInfo.code);
            SetTooltip(staminaItem);
            break;
        case InventoryItemType.FortuneEquip:
            FortuneEquipItem fortuneEquipItem = new FortuneEquipItem();
            fortuneEquipItem.Load(specItemInfo.code);
            SetTooltip(fortuneEquipItem);
            break;
        case InventoryItemType.FortuneCoin:
            FortuneCoinItem fortuneCoinItem = new FortuneCoinItem();
            fortuneCoinItem.Load(specItemInfo.code);
            SetTooltip(fortuneCoinItem);
            break;
        case InventoryItemType.SoulStone:
            SoulStoneItem soulstoneItem = new SoulStoneItem();
            soulstoneItem.Load(specItemInfo.code);
            SetTooltip(soulstoneItem);
            break;
        case InventoryItemType.SoulPiece:
            SoulPieceItem soulPieceItem = new SoulPieceItem();
            soulPieceItem.Load(specItemInfo.code);
            SetTooltip(soulPieceItem);
            break;
        default:
            Debug.LogError("unsupported itemType!!!");
            break;
        }
    }
    
    /// <summary>
    /// Routes an inventory item to its typed overload by ItemType. Because each branch uses an as
    /// cast, a mismatch between ItemType and the concrete class passes null, and that overload then
    /// just clears the dialog. ItemTypes without a case leave the content untouched.
    /// </summary>
    public void SetTooltip(IInventoryItem inventoryItem)
    {
        if (inventoryItem == null)
        {
            return;
        }

        // Resets the jewel row before dispatch; jewelSlot has no null check here.
        _isSetJewel = false;
        jewelSlot.SetActive(false);

        switch (inventoryItem.ItemType)
        {
        case InventoryItemType.Equip:
            EquipItem eq = inventoryItem as EquipItem;
            SetTooltip(eq);
            break;
        case InventoryItemType.Skill:
            SkillItem skill = inventoryItem as SkillItem;
            SetTooltip(skill);
            break;
        case InventoryItemType.Dust:
            DustItem dust = inventoryItem as DustItem;
            SetTooltip(dust);
            break;
        case InventoryItemType.Enhancer:
            EnhancerItem enchancer = inventoryItem as EnhancerItem;
            SetTooltip(enchancer);
            break;
        case InventoryItemType.Essence:
            EssenceItem essence = inventoryItem as EssenceItem;
            SetTooltip(essence);
            break;
        case InventoryItemType.Summons:
            SummonItem summonItem = inventoryItem as SummonItem;
            SetTooltip(summonItem);
            break;
        case InventoryItemType.Token:
            TokenItem token = inventoryItem as TokenItem;
            SetTooltip(token);
            break;
        case InventoryItemType.Jewel:
            JewelItem jewel = inventoryItem as JewelItem;
            SetTooltip(jewel);
            break;
        case InventoryItemType.Luxury:
            LuxuryItem luxury = inventoryItem as LuxuryItem;
            SetTooltip(luxury);
            break;
        case InventoryItemType.Boost:
            BoostItem boostItem = inventoryItem as BoostItem;
            SetTooltip(boostItem);
            break;
        case InventoryItemType.Stamina:
            StaminaItem staminaItem = inventoryItem as StaminaItem;
            SetTooltip(staminaItem);
            break;
        case InventoryItemType.Relic:
            RelicItem relicItem = inventoryItem as RelicItem;
            SetTooltip(relicItem);
            break;
        case InventoryItemType.FortuneEquip:
            FortuneEquipItem fortuneEquip = inventoryItem as FortuneEquipItem;
            SetTooltip(fortuneEquip);
            break;
        case InventoryItemType.FortuneCoin:
            FortuneCoinItem fortuneCoin = inventoryItem as FortuneCoinItem;
            SetTooltip(fortuneCoin);
            break;
        case InventoryItemType.SoulStone:
            SoulStoneItem soulStone = inventoryItem as SoulStoneItem;
            SetTooltip(soulStone);
            break;
        case InventoryItemType.SoulPiece:
            SoulPieceItem soulPiece = inventoryItem as SoulPieceItem;
            SetTooltip(soulPiece);
            break;
        }
    }

    /// <summary>
    /// Same pattern as the other simple items: clear, fill the three texts from the item's tooltip
    /// getters, show the item in the slot, then size the background.
    /// </summary>
    public void SetTooltip(SoulStoneItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    public void SetTooltip(SoulPieceItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// A null item still leaves the dialog cleared, because Clear runs before the check.
    /// </summary>
    public void SetTooltip(DustItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    public void SetTooltip(EnhancerItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    public void SetTooltip(EssenceItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// No extra panels are used, so the background grows only with the description height.
    /// </summary>
    public void SetTooltip(FortuneCoinItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    public void SetTooltip(SummonItem item)
    {
        Clear();

        if (item == null)
        {
            return;
        }

        Title = item.GetTooltipTitle();
        TextInfo = item.GetTooltipInfo();
        TextDesc = item.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(item);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Fills an equipment tooltip: title, binding text, passive skills in light grey, an optional
    /// jewel or luxury row, or a soul stone panel for TYPE_5, the set bonus text and the characters
    /// who can equip it. It sets flags but leaves AdjustBgHeight to OnOpenComplete.
    /// </summary>
    public void SetTooltip(EquipItem equipItem)
    {
        Clear();

        if (equipItem == null)
        {
            return;
        }

        Title = equipItem.GetTooltipTitle();
        TextBindInfo = equipItem.GetTooltipBindInfo();
        TextInfo = equipItem.GetTooltipInfo();
        TextDesc = equipItem.GetTooltipDesc();

        // The lock sprite is fully visible only for bound items; a null BindingId hides it.
        if (equipItem.BindingId != null && BindSprite != null)
        {
            BindSprite.alpha = 1.0f;
        }
        else
        {
            BindSprite.alpha = 0.0f;
        }

        if (equipItem.PassiveSkills.Count > 0)
        {
            // Appends to TextDesc through its getter, so the passive list follows the base
            // description on a new line.
            TextDesc += "\n" + CorgiColor.BBC_COLOR_LIGHT_GREY + equipItem.GetTooltipPassiveSkill() + CorgiColor.BBC_COLOR_END;
        }

        if (equipBalloonGuide != null)
        {
            equipBalloonGuide.SetActive(true);
        }

        // Set jewel info
        if (equipItem.JewelCode > 0)
        {
            if (AddSlot != null)
            {
                AddSlot.SetActive(true);
            }

            _isSetJewel = true;
            jewelSlot.SetActive(true);

            JewelItem item = new JewelItem();
            item.Load(equipItem.JewelCode);

            UIAtlasManager.Instance.SetIconSprite(AddSlotSprite, item.IconName);

            SpecJewelInfo specJewel = CorgiLogicHelper.GetSpecJewelInfo(equipItem.JewelCode);
            SpecSkillInfo specSkill = CorgiLogicHelper.GetSpecSkillInfo(equipItem.JewelSkillCode);

            // The effect text comes from the jewel's skill spec, and the small icon from the jewel
            // spec, sized to its native pixels.
            JewelEffectLabel.text = specSkill.desc;
            UIAtlasManager.Instance.SetIconSprite(JewelIcon, specJewel.iconName);
            JewelIcon.MakePixelPerfect();
        }
        // Set luxury info
        else if (equipItem.LuxuryCode > 0)
        {
            if (AddSlot != null)
            {
                AddSlot.SetActive(true);
            }

            // Non-TYPE_5 luxuries reuse the jewel row with the luxury's dot icon and a description
            // that depends on the equip type.
            if (equipItem.EquipType != EquipType.TYPE_5)
            {
                _isSetJewel = true;
                jewelSlot.SetActive(true);

                LuxuryItem item = new LuxuryItem();
                item.Load(equipItem.LuxuryCode);

                UIAtlasManager.Instance.SetIconSprite(AddSlotSprite, item.IconName);

                SpecLuxuryInfo specLuxury = CorgiLogicHelper.GetLuxuryInfo(item.Code);

                JewelEffectLabel.text = item.GetTooltipDesc(equipItem.EquipType);
                UIAtlasManager.Instance.SetIconSprite(JewelIcon, specLuxury.dotIcon);
                JewelIcon.MakePixelPerfect();
            }
            else
            {            
                // TYPE_5 luxuries are loaded as a soul stone at the equip's stored level and shown
                // in the separate soul stone panel, whose height AdjustBgHeight adds.
                SoulStoneItem item = new SoulStoneItem();
                item.LoadSoulStone(equipItem.LuxuryCode, equipItem.SoulStoneLevel);

                if (item != null)
                {
                    soulStoneToolTip.gameObject.SetActive(true);
                    soulStoneToolTip.SetSoulStoneTooltip(item);
                    UIAtlasManager.Instance.SetIconSprite(AddSlotSprite, item.IconName);

                    _isSetSoulStone = true;
                }
                
            }
        }

        // Either an equip set or a trinket set enables the set panel. The bonus text is worked out
        // for the selected friend character when one exists, otherwise for the player's selected
        // character.
        if (equipItem.EquipSetCode > 0 || equipItem.TrinketSetCode > 0)
        {
            _isSetItem = true;

            if (CharacterSceneManager.SelectedFriendCharacter != null)
            {
                // SetTextDesc += reads the value Clear set to null, so the result is just the set
                // info text.
                SetTextDesc += equipItem.GetTooltipSetItemInfo(CharacterSceneManager.SelectedFriendCharacter);
            }
            else
            {
                SetTextDesc += equipItem.GetTooltipSetItemInfo(CharacterSceneManager.SelectedCharacter);
            }
        }

        if (characterIconList != null)
        {
            characterIconList.SetCharacterIcon(equipItem.EnableCharList);
        }

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(equipItem);
            TooltipSlot.IsEquipped = false;
        }
    }

    /// <summary>
    /// Comparison variant used for equipment suggestions. It marks suggest mode, which adds 90
    /// pixels and lets Close fire the cancel hook, and describes the item against baseItem when one
    /// is given. Only EquipSetCode enables the set panel, and only the selected character is used
    /// for it.
    /// </summary>
    public void SetTooltip(EquipItem equipItem, CharacterItem charItem, EquipItem baseItem)
    {
        Clear();

        if (equipItem == null)
        {
            return;
        }
        _isSuggestEquipMode = true;

        Title = equipItem.GetTooltipTitle();
        TextInfo = equipItem.GetTooltipInfo();
        if (baseItem != null)
        {
            // A null baseItem falls back to the normal description, with no comparison.
            TextDesc = equipItem.GetTooltipEquipBaseComparisonDesc(charItem, baseItem);
        }
        else
        {
            TextDesc = equipItem.GetTooltipDesc();
        }
        
        if (equipItem.PassiveSkills.Count > 0)
        {
            TextDesc += "\n" + CorgiColor.BBC_COLOR_LIGHT_GREY + equipItem.GetTooltipPassiveSkill() + CorgiColor.BBC_COLOR_END;
        }

        if (equipBalloonGuide != null)
        {
            equipBalloonGuide.SetActive(true);
        }

        // Set jewel info
        if (equipItem.JewelCode > 0)
        {
            if (AddSlot != null)
            {
                AddSlot.SetActive(true);
            }

            _isSetJewel = true;
            jewelSlot.SetActive(true);

            JewelItem item = new JewelItem();
            item.Load(equipItem.JewelCode);
            UIAtlasManager.Instance.SetIconSprite(AddSlotSprite, item.IconName);

            SpecJewelInfo specJewel = CorgiLogicHelper.GetSpecJewelInfo(equipItem.JewelCode);
            SpecSkillInfo specSkill = CorgiLogicHelper.GetSpecSkillInfo(equipItem.JewelSkillCode);

            JewelEffectLabel.text = specSkill.desc;
            UIAtlasManager.Instance.SetIconSprite(JewelIcon, specJewel.iconName);
            JewelIcon.MakePixelPerfect();
        }
        // Set luxury info
        else if (equipItem.LuxuryCode > 0)
        {
            if (AddSlot != null)
            {
                AddSlot.SetActive(true);
            }

            if (equipItem.EquipType != EquipType.TYPE_5)
            {
                _isSetJewel = true;
                jewelSlot.SetActive(true);

                LuxuryItem item = new LuxuryItem();
                item.Load(equipItem.LuxuryCode);

                UIAtlasManager.Instance.SetIconSprite(AddSlotSprite, item.IconName);

                SpecLuxuryInfo specLuxury = CorgiLogicHelper.GetLuxuryInfo(item.Code);

                JewelEffectLabel.text = item.GetTooltipDesc(equipItem.EquipType);
                UIAtlasManager.Instance.SetIconSprite(JewelIcon, specLuxury.dotIcon);
                JewelIcon.MakePixelPerfect();
            }
            else
            {            
                SoulStoneItem item = new SoulStoneItem();

                item.LoadSoulStone(equipItem.LuxuryCode, equipItem.SoulStoneLevel);

                if (item != null)
                {
                    soulStoneToolTip.gameObject.SetActive(true);
                    soulStoneToolTip.SetSoulStoneTooltip(item);
                    UIAtlasManager.Instance.SetIconSprite(AddSlotSprite, item.IconName);

                    _isSetSoulStone = true;
                }
            }
        }

        if (equipItem.EquipSetCode > 0)
        {
            _isSetItem = true;
            SetTextDesc += equipItem.GetTooltipSetItemInfo(CharacterSceneManager.SelectedCharacter);
        }

        if (characterIconList != null)
        {
            characterIconList.SetCharacterIcon(equipItem.EnableCharList);
        }

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(equipItem);
            TooltipSlot.IsEquipped = false;
        }
    }

    /// <summary>
    /// Caches the skill item for the comment board, shows the grade label and narrows the info
    /// label to 300 so the two fit side by side, and lists the characters who can use the skill.
    /// </summary>
    public void SetTooltip(SkillItem skillItem)
    {
        Clear();

        if (skillItem == null)
        {
            return;
        }

        _cachedSkillItem = skillItem;

        // The comment button appears only when at least one character can use the skill.
        if (skillItem.EnableCharList.Count > 0 && commentButton != null)
        {
            commentButton.gameObject.SetActive(true);
        }

        if (TextSkillGradeLabel != null)
        {
            TextSkillGradeLabel.enabled = true;
            TextSkillGradeLabel.text = skillItem.GetTooltipGradeName();

            if (TextInfoLabel != null)
            {
                TextInfoLabel.width = 300;
            }
        }
        
        Title = skillItem.GetTooltipTitle();
        TextInfo = skillItem.GetTooltipInfo();
        TextDesc = skillItem.GetTooltipDesc();
        
        if (skillBalloonGuide != null)
        {
            skillBalloonGuide.SetActive(true);
        }

        if (characterIconList != null)
        {
            characterIconList.SetCharacterIcon(skillItem.EnableCharList);
        }

        if (TooltipSlot != null)
        {
            // The cast picks the IInventoryItem overload of SetItem for the slot.
            TooltipSlot.SetItem((IInventoryItem)skillItem);
            TooltipSlot.IsEquipped = false;
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Shows a character's passive skill together with its unlock state. The required level comes
    /// from the character spec's gradeReqLevel at the target grade index, or stays -1 when no spec
    /// exists; charItem must be non-null. Title and description come from the skill spec plus the
    /// grade's promoted stats and the condition text.
    /// </summary>
    public void SetTooltipForPassiveCondition(CharacterItem charItem, SpecSkillInfo skillInfo, string passiveConditionDesc, CharacterGrade targetPassiveGrade)
    {
        Clear();

        if (skillInfo == null)
        {
            return;
        }

        int passiveLockReqLevel = -1;
        SpecCharacterInfo character = (SpecCharacterInfo)CorgiStaticData.Instance.GetData("characterInfo", charItem.Code);
        if(character != null)
        {
            passiveLockReqLevel = character.gradeReqLevel[(int)targetPassiveGrade];
        }

        Title = skillInfo.name;
        
        string description = string.Empty;
        description += skillInfo.desc;
        // Grade_0 has no promote-stat line; higher grades append one.
        if(targetPassiveGrade > CharacterGrade.Grade_0)
        {
            description += "\n";
            description += CorgiStaticStringData.Instance.getDescPromoteStat(charItem.CharType, targetPassiveGrade); 
        }
        description += "\n\n";
        description += passiveConditionDesc;
        TextDesc = description;

        if (passiveState != null)
        {
            passiveState.gameObject.SetActive(true);

            // An already reached grade is shown as available and passes -1 as the lock level to
            // the slot's skill book. Otherwise, meeting the level gives one of two pass states,
            // depending on whether the skill condition is met; for example, a required level of 25
            // and a character level of 30 reaches the condition check, while level 20 shows
            // locked. With no character spec the required level is -1, so any level reaches the
            // condition check.
            if (charItem.CharacterGrade >= targetPassiveGrade)
            {
                passiveLockReqLevel = -1;
                passiveState.SetState(UITabPassiveSkill.eState.E_ABLE);
            }
            else if (charItem.Level >= passiveLockReqLevel)
            {
                CharacterUpgradeCondition condition = new CharacterUpgradeCondition(charItem, targetPassiveGrade);

                if (condition.ConditionSkills.bIsCondition)
                {
                    passiveState.SetState(UITabPassiveSkill.eState.E_PASS_LEVEL_SKILL);
                }
                else
                {
                    passiveState.SetState(UITabPassiveSkill.eState.E_PASS_LEVEL);
                }
            }
            else
            {
                passiveState.SetState(UITabPassiveSkill.eState.E_LOCK);
            }

        }

        if (TooltipSlot != null)
        {
            SkillBook skillBook = new SkillBook();
            // A temporary skill book built from the spec code carries the lock level into the icon
            // slot.
            skillBook.Load(skillInfo.Code, passiveLockReqLevel, 0);

            TooltipSlot.SetItem(skillBook);
            TooltipSlot.IsEquipped = false;
        }


        if (anchorPassiveConditionInfo != null)
        {
            anchorPassiveConditionInfo.gameObject.SetActive(true);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Like the SkillItem overload, but it also enables the turn cost panel from the book's cool
    /// time, power cost and action cost. The comment button shows only when the book has a base
    /// skill code other than -1.
    /// </summary>
    public void SetTooltip(SkillBook skillbook)
    {
        Clear();

        if (skillbook == null)
        {
            return;
        }

        _cachedSkillbook = skillbook;

        if (commentButton != null)
        {
            commentButton.gameObject.SetActive( (skillbook.BaseSkillCode != -1L));
        }

        if (TextSkillGradeLabel != null)
        {
            TextSkillGradeLabel.enabled = true;
            TextSkillGradeLabel.text = skillbook.GetTooltipGradeName();

            if (TextInfoLabel != null)
            {
                TextInfoLabel.width = 300;
            }
        }
        
        Title = skillbook.GetTooltipTitle();
        TextInfo = skillbook.GetTooltipInfo();
        TextDesc = skillbook.GetTooltipDesc();
        
        if (skillBalloonGuide != null)
        {
            skillBalloonGuide.SetActive(true);
        }

        if (characterIconList != null)
        {
            characterIconList.SetCharacterIcon(skillbook.EnableCharacter);
        }

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(skillbook);
            TooltipSlot.IsEquipped = false;
        }

        if (skillTurnCostInfo != null)
        {
            skillTurnCostInfo.IsEnabled = true;
            skillTurnCostInfo.SetSkillInfo(skillbook.CoolTime, skillbook.PowerCost, skillbook.ActionWaste);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Reuses the SkillBook overload for layout, then replaces the description and turn costs with
    /// this skill instance's own values. The background was sized inside that call, so
    /// OnOpenComplete sizes it again for the new text.
    /// </summary>
    public void SetTooltip(Skill skill)
    {
        if (skill == null || skill.SkillBook == null)
        {
            return;
        }

        SetTooltip(skill.SkillBook);

        TextDesc = skill.Desc;

        if (skillTurnCostInfo != null)
        {
            skillTurnCostInfo.IsEnabled = true;
            skillTurnCostInfo.SetSkillInfo(skill.CoolTime, skill.PowerCost, skill.ActionWaste);
        }
    }

    /// <summary>
    /// Fills a relic tooltip and caches the relic for the comment board; the description is
    /// generated for the relic's own skill code.
    /// </summary>
    public void SetTooltip(RelicItem relicItem)
    {
        Clear();

        if (relicItem == null)
        {
            return;
        }

        _cachedRelicItem = relicItem;

        if (commentButton != null)
        {
            commentButton.gameObject.SetActive(true);
        }

        Title = relicItem.GetTooltipTitle();
        TextInfo = relicItem.GetTooltipInfo();
        TextDesc = relicItem.GetTooltipDesc(relicItem.RelicSkill);
        
        if (characterIconList != null)
        {
            characterIconList.SetCharacterIcon(relicItem.characterType);
        }
        
        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(relicItem);
            TooltipSlot.IsEquipped = false;
        }
        
        if (relicTurnCostInfo != null)
        {
            // The cool time comes from the static spec of the relic's skill, and the use count
            // from the relic itself; with no matching spec the method returns here and the panel
            // stays disabled by Clear.
            long relicSkillCode = _cachedRelicItem.RelicSkill;
            SpecSkillInfo specSkill = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", relicSkillCode);
            
            if(specSkill == null)
            {
                return;
            }
            
            relicTurnCostInfo.IsEnabled = true;
            relicTurnCostInfo.SetRelicSkillInfo(specSkill.coolTime, _cachedRelicItem.UseCount);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Builds a tooltip from a runtime skill with no grade, character list or turn costs. A null
    /// iconName falls back to the skill's own icon, and nothing is cached, so the comment button
    /// stays hidden.
    /// </summary>
    public void SetTooltip(Skill skill, string iconName)
    {
        Clear();

        if (skill == null)
        {
            return;
        }

        string icon = iconName != null ? iconName : skill.IconName;

        Title = skill.Name;
        TextInfo = skill.ShortDesc;
        TextDesc = skill.Desc;

        if (TextSkillGradeLabel != null)
        {
            TextSkillGradeLabel.enabled = false;
        }

        if (skillBalloonGuide != null)
        {
            skillBalloonGuide.SetActive(true);
        }

        if(characterIconList != null)
        {
            characterIconList.Clear();
        }

        if (TooltipSlot != null)
        {
            TooltipSlot.SetIcon(icon);
            TooltipSlot.IsEquipped = false;
        }

        if (skillTurnCostInfo != null)
        {
            skillTurnCostInfo.IsEnabled = false;
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Tokens, jewels, luxuries, fortune equipment, boosts and stamina items below all share the
    /// simple pattern: clear, three tooltip texts, slot icon, then resize.
    /// </summary>
    public void SetTooltip(TokenItem token)
    {
        Clear();

        if (token == null)
        {
            return;
        }

        Title = token.GetTooltipTitle();
        TextInfo = token.GetTooltipInfo();
        TextDesc = token.GetTooltipDesc();
        
        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(token);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// A standalone jewel is shown as an item in the slot; the jewel effect row is only used for a
    /// jewel socketed in equipment.
    /// </summary>
    public void SetTooltip(JewelItem jewel)
    {
        Clear();

        if (jewel == null)
        {
            return;
        }

        Title = jewel.GetTooltipTitle();
        TextInfo = jewel.GetTooltipInfo();
        TextDesc = jewel.GetTooltipDesc();
        
        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(jewel);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Uses the luxury's parameterless description, unlike the equipment path, which passes the
    /// equip type.
    /// </summary>
    public void SetTooltip(LuxuryItem luxury)
    {
        Clear();

        if (luxury == null)
        {
            return;
        }

        Title = luxury.GetTooltipTitle();
        TextInfo = luxury.GetTooltipInfo();
        TextDesc = luxury.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(luxury);
        }

        AdjustBgHeight();
    }

    public void SetTooltip(FortuneEquipItem fortuneEquip)
    {
        Clear();

        if (fortuneEquip == null)
        {
            return;
        }

        Title = fortuneEquip.GetTooltipTitle();
        TextInfo = fortuneEquip.GetTooltipInfo();
        TextDesc = fortuneEquip.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(fortuneEquip);
        }

        AdjustBgHeight();
    }

    public void SetTooltip(BoostItem token)
    {
        Clear();

        if (token == null)
        {
            return;
        }

        Title = token.GetTooltipTitle();
        TextInfo = token.GetTooltipInfo();
        TextDesc = token.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(token);
        }

        AdjustBgHeight();
    }

    /// <summary>
    /// Ends the same way as the other simple overloads, with AdjustBgHeight sizing the background
    /// to the description.
    /// </summary>
    public void SetTooltip(StaminaItem token)
    {
        Clear();

        if (token == null)
        {
            return;
        }

        Title = token.GetTooltipTitle();
        TextInfo = token.GetTooltipInfo();
        TextDesc = token.GetTooltipDesc();

        if (TooltipSlot != null)
        {
            TooltipSlot.SetItem(token);
        }

        AdjustBgHeight();
    }
    #endregion Interface of tooltip
}
}
