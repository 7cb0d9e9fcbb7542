/*
 * Binds one inventory entry (equipment, skill or skill book, relic, soul stone, stackable
 * consumable, drop or almanac entry) to an NGUI slot and its child widgets. The SetItem overloads
 * are the entry points: the IInventoryItem, spec and DropItem overloads build or downcast to a
 * concrete item and forward to a typed overload, and each typed overload calls Clear and then
 * fills the slot through property setters such as Stack, SkillLevel, EquipGrade, IsEquipped and
 * IsNew, whose setters show, hide and restyle the matching widgets. Several setters read
 * _inventoryItem, so the typed overloads assign InventoryItem right after Clear and before those
 * setters run. Clicks and presses go to the onClickSlot and onPressingSlot delegates or are sent
 * as messages to the owner object set by SetOwner. Hovering opens the shared item tooltip for a
 * shop ticket or for the bound item, unless a parent scroll view is being dragged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using Corgi;
using Corgi.GameLogic;
using Corgi.Spec;
using Corgi.UI;

namespace Corgi.UI
{
    public class InventorySlot : BaseSlot
    {
        protected const float SLOT_REVERSE_TIME = 0.15f;

        /// <summary>
        /// Font sizes for the "+N" enhance label and for the smelt label cloned from it; the smelt
        /// text is drawn smaller, just right of the enhance text.
        /// </summary>
        private const int EQUIP_ENHANCE_FONT_SIZE = 20;
        private const int EQUIP_SMELT_FONT_SIZE = 17;

        /// <summary>
        /// Callback type shared by onClickSlot and onPressingSlot; it receives the slot itself, so
        /// a handler can read InventoryItem or id from it.
        /// </summary>
        public delegate void ClickSkillBookSlotCallback(InventorySlot slot);
        /// <summary>
        /// When set, OnClickSlot calls this instead of sending the OnClickSlot message to _owner.
        /// </summary>
        public ClickSkillBookSlotCallback onClickSlot;
        /// <summary>
        /// Called by OnPressingSlot after any owner messages have been sent; unlike onClickSlot it
        /// does not replace them.
        /// </summary>
        public ClickSkillBookSlotCallback onPressingSlot;

        /// <summary>
        /// Badge shown while IsEquipped is true; its sprite is swapped to the equipping character's
        /// type icon when the player reports a character for the bound item.
        /// </summary>
        public UISprite EquipIcon;
        public UILabel EquipText;
        public UISprite EquipGradeSprite;
        public UILabel EquipEnhanceText;
        /// <summary>
        /// Not assigned through a public field: SetEquipSmelt creates it the first time it runs by
        /// cloning EquipEnhanceText.
        /// </summary>
        private UILabel EquipSmeltText;
        public UISprite SkillTypeIcon;
        public UILabel SkillLevelText;
        /// <summary>
        /// Shared by JewelCode and LuxuryCode, so whichever of the two setters runs last decides
        /// the icon.
        /// </summary>
        public UISprite JewelSprite;
        public UILabel StackCount;
        public UISprite StackCountBG;
        public UISprite SkillScrollBG;
        public UISprite SkillGradeBG;
        public UILabel SkillGradeText;
        public UILabel ItemNameLabel;
        public UISprite LockIcon;
        public UISprite NewIcon;
        public UISprite BindIcon;
        public UISprite ComingSoonTag;
        /// <summary>
        /// Container for SkillStatusLabel; the skillLearnType setter shows it for every status
        /// except Active.
        /// </summary>
        public GameObject SkillStatus;
        public UILabel SkillStatusLabel;
        public UILabel RelicUseCountText;
        /// <summary>
        /// Relic-only marker, shown when the player reports that the bound relic can level up.
        /// </summary>
        public GameObject ActiveGradeUpIcon;
        /// <summary>
        /// Shown by LuxuryCode instead of JewelSprite when the equipment is of soul stone type.
        /// </summary>
        public SoulStoneSlot SoulStoneSlot;

        protected UISprite slotBackBG;

        /// <summary>
        /// The item bound by the last typed SetItem call; Clear sets it back to null. The
        /// IsEquipped, IsNew and LuxuryCode setters and the hover tooltip read it.
        /// </summary>
        IInventoryItem _inventoryItem;
        /// <summary>
        /// Set only by the almanac SetItem overload and exposed through id; Clear does not reset
        /// it.
        /// </summary>
        int _id;
        bool _isEquipped;
        bool _isLocked;
        bool _isBinded;
        bool _isNew;

        int _stack;
        SkillType _skillType;
        int _skillLevel;
        /// <summary>
        /// -1 means no skill grade; Clear restores it and the skill and skill book overloads
        /// overwrite it.
        /// </summary>
        protected int _skillGrade = -1;
        int _equipEnhance;
        long _jewelCode;
        long _luxuryCode;
        EquipGrade _equipGrade = EquipGrade.None;
        /// <summary>
        /// Read by the SetItem overloads: when true they write the item name into ItemNameLabel
        /// through SetItemName. Changing it does not refresh an item that is already shown.
        /// </summary>
        bool _showItemName = false;
        /// <summary>
        /// Premium value taken from the last bound skill item or skill book and passed into the
        /// skill background sprite name; Clear does not reset it.
        /// </summary>
        protected int _premium;
        /// <summary>
        /// Created on demand by SetArtifactCover as a copy of the button sprite; Clear only
        /// disables it, so a single instance is reused across binds.
        /// </summary>
        protected UISprite _artifactCoverSprite = null;
        protected RelicType _relicType;
        protected EquipGrade _relicGrade;
        /// <summary>
        /// Chooses which default background Clear restores. The use-count relic overload sets it to
        /// true, Clear never resets it, and the IsRelic property lets callers set it either way.
        /// </summary>
        protected bool _isRelic = false;
        public bool IsRelic
        {
            get { return _isRelic; }
            set { _isRelic = value; }
        }

        ///////////  NOT TUTORIAL PURPOSE VARIABLES ///////////
        private SpecShopTicketSetInfo _tempShopTicketInfo;
        /// <summary>
        /// When non-null, hovering shows the ticket tooltip instead of the item tooltip; Clear sets
        /// it back to null.
        /// </summary>
        public SpecShopTicketSetInfo ShopTicketInfo { get { return _tempShopTicketInfo; } set { _tempShopTicketInfo = value; } }

        /// <summary>
        /// Cached TweenAlpha on NewIcon, either added in Awake or looked up the first time the
        /// IsNew setter runs.
        /// </summary>
        private TweenAlpha _newTweenAlpha;

        ///////////////////////////////////////////////////////

        protected GameObject _owner;

        /// <summary>
        /// The owner receives the OnClickSlot and OnPressingSlot messages when no delegate handles
        /// the click.
        /// </summary>
        public void SetOwner(GameObject owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Assigning this changes no widget; the typed SetItem overloads set it right after Clear
        /// because later setters read _inventoryItem.
        /// </summary>
        public IInventoryItem InventoryItem
        {
            get { return _inventoryItem; }
            set { _inventoryItem = value; }
        }

        public int id {
            get { return _id; }
        }

        /// <summary>
        /// Write-only. The status overlay and the disable cover both start visible, and each case
        /// turns off what it does not need: Active hides both, HighLevel keeps the label but
        /// removes the cover, SameLevel and LowerLevel keep both. A value outside the four cases
        /// leaves both visible with the label text unchanged.
        /// </summary>
        SkillLearnStatusType skillLearnType
        {
            set
            {
                // These defaults run before the switch, so each case only undoes the parts it does
                // not want.
                SkillStatus.SetActive(true);
                SkillDisable(true);
                SkillStatusLabel.color = Color.white;
                switch (value)
                {
                case SkillLearnStatusType.Active:
                    SkillStatus.gameObject.SetActive(false);
                    SkillDisable(false);
                    break;
                case SkillLearnStatusType.HighLevel:
                    SkillDisable(false);
                    SkillStatusLabel.text = GameDataString.GetString("HighLevelSkillStatus");//"이미 사용하는 스킬";
                    break;
                case SkillLearnStatusType.SameLevel:
                    SkillStatusLabel.text = GameDataString.GetString("SameLevelSkillStatus");//"레벨이 같은 스킬";
                    break;
                case SkillLearnStatusType.LowerLevel:
                    // The label color was just reset to white, so the prepended color tag is what
                    // turns this text red.
                    SkillStatusLabel.text = CorgiColor.BBC_COLOR_LIGHT_RED + GameDataString.GetString("LowLevelSkillStatus");//"레벨이 낮은 스킬";
                    break;
                }
            }
        }

        /// <summary>
        /// Besides storing the flag, shows or hides EquipIcon, the disable cover and EquipText
        /// together; each of these widgets is optional and skipped when null.
        /// </summary>
        public bool IsEquipped {
            get { return _isEquipped; }
            set {
                _isEquipped = value;
                if (EquipIcon != null)
                {
                    // Alpha is forced to 1 so that a fade applied earlier, for example by
                    // OnSetAlpha, does not carry over to the badge.
                    EquipIcon.alpha = 1f;
                    EquipIcon.gameObject.SetActive(value);
                    if (_inventoryItem != null)
                    {
                        // Runs whenever an item is bound, whether value is true or false, and
                        // reads _inventoryItem, so InventoryItem must already be assigned. When a
                        // character has the item equipped, the badge shows that character type's
                        // portrait icon.
                        var equipInfo = Player.Instance.IsEquipedCharacter(_inventoryItem.Id);
                        if (equipInfo != null)
                        {
                            var spriteName = SpriteNameStringHelper.CharacterTypeEquipIcon(equipInfo.CharType);
                            UIAtlasManager.Instance.SetUISprite(EquipIcon, CorgiConst.UNIT_PORTRAIT, spriteName, false, 1);
                        }
                    }
                }
                // The disable cover doubles as the equipped dimming; skillLearnType and bound soul
                // stones also turn it on.
                if (DisableCoverSprite != null)
                {
                    DisableCoverSprite.alpha = 1f;
                    DisableCoverSprite.gameObject.SetActive(value);
                }
                if (EquipText != null)
                {
                    EquipText.gameObject.SetActive(value);
                }
            }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set {
                _isLocked = value;
                if (LockIcon != null)
                {
                    LockIcon.gameObject.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Stores the flag and shows BindIcon to match, except that the icon is hidden while the
        /// item is also equipped. The check reads _isEquipped, so IsEquipped must be set first, as
        /// SetItem(EquipItem) does.
        /// </summary>
        public bool IsBinded
        {
            get { return _isBinded; }
            set
            {
                _isBinded = value;
                if (BindIcon != null)
                {
                    BindIcon.gameObject.SetActive(value);
                }

                if (_isBinded && _isEquipped)
                {
                    if (BindIcon != null)
                    {
                        BindIcon.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows NewIcon, and pulses it (alpha 0.1 to 1, ping-pong, 1 second) only when the bound
        /// item's stack is above 1. Example: CurStack 1 gives a steady icon, CurStack 5 gives a
        /// pulsing one. Reads _inventoryItem, so the item must be bound first.
        /// </summary>
        public bool IsNew {
            get { return _isNew; }
            set {
                _isNew = value;
                if (NewIcon != null)
                {
                    NewIcon.gameObject.SetActive(value);
                    // Looks the tween up here as well, for an icon whose TweenAlpha was not added
                    // by Awake.
                    if (_newTweenAlpha == null)
                    {
                        _newTweenAlpha = NewIcon.GetComponent<TweenAlpha>();
                    }

                    if (_newTweenAlpha != null)
                    {
                        var alphaTween = _newTweenAlpha;
                        if (_inventoryItem != null && _inventoryItem.CurStack > 1 && _isNew)
                        {
                            alphaTween.from = 0.1f;
                            alphaTween.to = 1f;
                            alphaTween.duration = 1f;
                            alphaTween.style = UITweener.Style.PingPong;
                            alphaTween.enabled = true;
                        }
                        else
                        {
                            alphaTween.enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Positive values of 1000 or more are shortened with integer division: 1500 shows "1k" and
        /// 12999 shows "12k"; smaller positive values are shown as they are. Zero or negative hides
        /// both the count and its background.
        /// </summary>
        public int Stack {
            get { return _stack; }
            set {
                _stack = value;
                if (StackCount != null)
                {
                    if (value > 0)
                    {
                        // sb is shared by several setters, so it is emptied before each new string
                        // is built.
                        sb.Remove(0, sb.Length);
                        if (value >= 1000)
                        {
                            sb.AppendFormat("{0}k", value / 1000);
                        }
                        else
                        {
                            sb.Append(value);
                        }

                        StackCount.text = sb.ToString();
                        StackCount.gameObject.SetActive(true);
                    }
                    else
                    {
                        StackCount.text = null;
                        StackCount.gameObject.SetActive(false);
                    }

                    if (StackCountBG != null)
                    {
                        if (value > 0)
                        {
                            StackCountBG.gameObject.SetActive(true);
                        }
                        else
                        {
                            StackCountBG.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only types from Active to Summon inclusive get an icon, named by the skill type prefix
        /// followed by the enum's integer value, so a type with value 2 gives the prefix followed
        /// by "2". Any other value, including the None that Clear passes, hides the icon.
        /// </summary>
        public SkillType SkillType {
            get { return _skillType; }
            set {
                _skillType = value;
                if (SkillTypeIcon != null)
                {
                    if (_skillType >= SkillType.Active && _skillType <= SkillType.Summon)
                    {
                        sb.Remove(0, sb.Length);
                        sb.AppendFormat("{0}{1}", CorgiConst.SKILL_TYPE_PREFIX, (int)_skillType);
                        SkillTypeIcon.spriteName = sb.ToString();
                        SkillTypeIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        SkillTypeIcon.spriteName = CorgiConst.NULL_SPRITE;
                        SkillTypeIcon.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same SkillTypeIcon as SkillType, so the last of the two setters to run decides
        /// the icon. Relic types from Damage to Enhance map to a sprite name that ends in the
        /// enum's integer value; other values hide the icon.
        /// </summary>
        public RelicType RelicType
        {
            get { return _relicType; }
            set
            {
                _relicType = value;
                if (SkillTypeIcon != null)
                {
                    if (_relicType >= RelicType.Damage && _relicType <= RelicType.Enhance)
                    {
                        SkillTypeIcon.spriteName = string.Format("dn_type_icon_skill_type{0}", (int)_relicType);
                        SkillTypeIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        SkillTypeIcon.spriteName = CorgiConst.NULL_SPRITE;
                        SkillTypeIcon.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Also used for soul stone and relic levels. A positive level is shown as the localized
        /// lvText, a dot, then the number (lvText.5 for level 5); zero or less hides the label.
        /// </summary>
        public int SkillLevel {
            get { return _skillLevel; }
            set {
                _skillLevel = value;
                if (SkillLevelText != null)
                {
                    if (_skillLevel > 0)
                    {
                        string lvText = CorgiStaticStringData.Instance.GetString(LangStringType.labelString, "lvText");
                        SkillLevelText.text = CorgiString.Format("{0}.{1}", lvText, _skillLevel);
                        SkillLevelText.gameObject.SetActive(true);
                    }
                    else
                    {
                        SkillLevelText.text = null;
                        SkillLevelText.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// A positive code looks up the jewel spec and shows its icon, resized to the icon's native
        /// size. The spec result is used without a null check, so a positive code must resolve to a
        /// jewel spec.
        /// </summary>
        public long JewelCode {
            get { return _jewelCode; }
            set
            {
                _jewelCode = value;
                if (JewelSprite != null)
                {
                    if (_jewelCode > 0)
                    {

                        JewelSprite.gameObject.SetActive(true);
                        SpecJewelInfo specJewelInfo = CorgiLogicHelper.GetSpecJewelInfo(_jewelCode);
                        UIAtlasManager.Instance.SetIconSprite(JewelSprite, specJewelInfo.iconName);
                        JewelSprite.MakePixelPerfect();
                    }
                    else
                    {
                        JewelSprite.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// A positive code needs InventoryItem to be an EquipItem; otherwise the setter returns
        /// early and leaves JewelSprite as it was. Soul stone equipment shows SoulStoneSlot with
        /// the level read from the item and looks up the item's own LuxuryCode; other equipment
        /// shows the luxury dot icon. Nothing happens at all when JewelSprite is null.
        /// </summary>
        public long LuxuryCode {
            get { return _luxuryCode; }
            set {
                _luxuryCode = value;
                if (JewelSprite != null)
                {
                    if (_luxuryCode > 0)
                    {
                        EquipItem equipItem = InventoryItem as EquipItem;
                        if (equipItem == null)
                        {
                            return;
                        }
                        if (equipItem.EquipType == EquipType.SoulStone)
                        {
                            if (SoulStoneSlot != null)
                            {
                                var soulstoneInfo = CorgiLogicHelper.GetSoulStoneInfo(equipItem.LuxuryCode);
                                if (soulstoneInfo != null)
                                {
                                    SoulStoneSlot.gameObject.SetActive(true);
                                    SoulStoneSlot.SetLevel(equipItem.SoulStoneLevel);
                                }
                            }
                        }
                        else
                        {
                            var luxuryInfo = CorgiLogicHelper.GetLuxuryInfo(_luxuryCode);
                            if (luxuryInfo != null)
                            {
                                JewelSprite.gameObject.SetActive(true);
                                UIAtlasManager.Instance.SetIconSprite(JewelSprite, luxuryInfo.dotIcon);
                                JewelSprite.MakePixelPerfect();
                            }
                        }
                    }
                    else
                    {
                        // Zero or negative hides both the dot icon and the soul stone widget.
                        JewelSprite.gameObject.SetActive(false);
                        if (SoulStoneSlot != null)
                        {
                            SoulStoneSlot.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grades from Common to Epic inclusive show the frame sprite; Common, Rare and Epic select
        /// the plain, "1" and "2" frames respectively. Any grade outside that range, including the
        /// None used by Clear, hides the frame.
        /// </summary>
        public EquipGrade EquipGrade {
            get { return _equipGrade; }
            set {
                _equipGrade = value;
                if (EquipGradeSprite != null)
                {
                    //* 장비 등을 새로고침 할 때 스킬 등급(_skillGrade)은 불변하고 EquipGrade만 바뀔 수 있다
                    //* SkillGrade 를 체크해서는 안 됨
                    if (_equipGrade >= EquipGrade.Common && _equipGrade <= EquipGrade.Epic)
                    {
                        if (_equipGrade == EquipGrade.Common)
                        {
                            EquipGradeSprite.spriteName = "ui_inven_slot";
                        }
                        else if (_equipGrade == EquipGrade.Rare)
                        {
                            EquipGradeSprite.spriteName = "ui_inven_slot1";
                        }
                        else if (_equipGrade == EquipGrade.Epic)
                        {
                            EquipGradeSprite.spriteName = "ui_inven_slot2";
                        }
                        else if (_equipGrade == EquipGrade.Legendary)
                        {
                            EquipGradeSprite.spriteName = "ui_inven_slot3";
                        }
                        else if (_equipGrade == EquipGrade.Epic)
                        {
                            EquipGradeSprite.spriteName = "ui_inven_slot4";
                        }
                        // Alpha is reset in case OnSetAlpha or another fade dimmed the frame
                        // earlier.
                        EquipGradeSprite.alpha = 1f;
                        EquipGradeSprite.gameObject.SetActive(true);
                    }
                    else
                    {
                        EquipGradeSprite.spriteName = CorgiConst.NULL_SPRITE;
                        EquipGradeSprite.gameObject.SetActive(false);
                    }
                }
            }
        }
        public bool ShowItemName
        {
            get { return _showItemName; }
            set { _showItemName = value; }
        }

        /// <summary>
        /// Adds a disabled ping-pong TweenAlpha to NewIcon when none exists, so IsNew always has a
        /// tween to drive, then hides the coming-soon tag. The base Awake runs first.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            if (NewIcon != null && NewIcon.GetComponent<TweenAlpha>() == null)
            {
                _newTweenAlpha = NewIcon.gameObject.AddComponent<TweenAlpha>();
                _newTweenAlpha.style = UITweener.Style.PingPong;
                _newTweenAlpha.enabled = false;
            }
            ShowComingSoonTag(false);
        }

        ////////////
        /// 튜토리얼에서만 사용하는 항목
        ////////////
        public void InitTutorialObject()
        {
            // Marks the slot as initialized through the inherited flag without binding any item.
            _initialzied = true;
        }

        /// <summary>
        /// Returns every indicator to the empty state through the same setters that SetItem uses,
        /// then drops the item reference. Each typed SetItem overload calls it first. Fields it
        /// does not touch, such as _premium, _id, _isRelic, _relicType and ShowItemName, carry over
        /// into the next bind.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _skillGrade = -1;
            // Each of these setters also hides its own widget, because zero or None falls outside
            // the range that shows it.
            this.Stack = 0;
            this.SkillLevel = 0;
            this.SkillType = SkillType.None;
            this.EquipGrade = EquipGrade.None;
            // 0 and 0 takes the branch that hides both the enhance and the smelt labels.
            SetEquipEnhanceAndSmelt(0, 0);

            IsLocked = false;
            // Runs while _inventoryItem still refers to the previous item, so the setter still
            // asks the player about that item's id.
            IsEquipped = false;
            IsSelected = false;
            IsNew = false;
            IsBinded = false;

            ShopTicketInfo = null;

            ShowComingSoonTag(false);

            if (SkillScrollBG != null)
            {
                SkillScrollBG.gameObject.SetActive(false);
            }

            // Hidden explicitly because the cover is also turned on by skillLearnType and by bound
            // soul stones.
            if (DisableCoverSprite != null)
            {
                DisableCoverSprite.gameObject.SetActive(false);
            }

            if (ItemNameLabel != null)
            {
                ItemNameLabel.gameObject.SetActive(false);
            }

            if (SkillGradeBG != null)
            {
                SkillGradeBG.gameObject.SetActive(false);
            }

            if (JewelSprite != null)
            {
                JewelSprite.gameObject.SetActive(false);
            }

            if (SoulStoneSlot != null)
            {
                SoulStoneSlot.gameObject.SetActive(false);
            }
            // _isRelic picks the default background, so an emptied relic slot keeps the relic
            // frame.
            if (_isRelic)
            {
                SlotBGSpriteName = SpriteNameStringHelper.DefaultRelicSlotBG();
            }
            else
            {
                SlotBGSpriteName = SpriteNameStringHelper.DefaultInventorySlotBG();
            }

            if (null != SkillGradeText)
            {
                SkillGradeText.gameObject.SetActive(false);
            }

            if (RelicUseCountText != null)
            {
                RelicUseCountText.gameObject.SetActive(false);
            }

            if (ActiveGradeUpIcon != null)
            {
                ActiveGradeUpIcon.SetActive(false);
            }

            if (_artifactCoverSprite != null)
            {
                // Only disabled, not destroyed, so SetArtifactCover can enable it again.
                _artifactCoverSprite.enabled = false;
            }

            if (SoulStoneSlot != null)
            {
                SoulStoneSlot.gameObject.SetActive(false);
            }

            // Dropped last, so the setters above still see the previous item while they reset.
            _inventoryItem = null;
        }

        /// <summary>
        /// Maps the two counts onto the two labels. Both non-positive hides both labels; a count of
        /// 0 or more with no smelt shows only "+N"; otherwise both labels are shown. Example: (3,
        /// 0) shows "+3" alone, while (0, 2) takes the last branch and shows "+0" followed by the
        /// smelt text.
        /// </summary>
        private void SetEquipEnhanceAndSmelt(int enhanceCount, int smeltCount)
        {
            if (enhanceCount <= 0 && smeltCount <= 0)
            {
                SetEquipEnhance(-1);
                SetEquipSmelt(-1);
            }
            else if (enhanceCount >= 0 && smeltCount <= 0)
            {
                // 강화만 되었음
                SetEquipEnhance(enhanceCount);
                SetEquipSmelt(-1);
            }
            else
            {
                SetEquipEnhance(enhanceCount);
                SetEquipSmelt(smeltCount);
            }
        }

        /// <summary>
        /// -1 is the hide value; any count of 0 or more is shown as "+count" with a free-resizing,
        /// bottom-left-pivoted label, so its width can be measured afterwards by SetEquipSmelt.
        /// </summary>
        private void SetEquipEnhance(int enhanceCount)
        {
            if (EquipEnhanceText == null)
            {
                return;
            }

            if (enhanceCount > -1)
            {
                EquipEnhanceText.fontSize = EQUIP_ENHANCE_FONT_SIZE;
                EquipEnhanceText.overflowMethod = UILabel.Overflow.ResizeFreely;
                EquipEnhanceText.pivot = UIWidget.Pivot.BottomLeft;
                EquipEnhanceText.text = CorgiString.Format("+{0}", enhanceCount);
                EquipEnhanceText.gameObject.SetActive(true);
            }
            else
            {
                EquipEnhanceText.text = null;
                EquipEnhanceText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Needs EquipEnhanceText: on first use the smelt label is cloned from it, parented to this
        /// slot at the enhance label's position, and restyled smaller with markup support enabled
        /// for its color tags.
        /// </summary>
        private void SetEquipSmelt(int smeltCount)
        {
            if (EquipEnhanceText == null)
            {
                return;
            }

            // Taken from the enhance label each time, so both labels share the same origin.
            Vector3 startPos = EquipEnhanceText.transform.localPosition;

            if (EquipSmeltText == null)
            {
                GameObject objSpawn = UnityEngine.Object.Instantiate(EquipEnhanceText.gameObject) as GameObject;
                if (objSpawn == null)
                {
                    // If cloning or the UILabel lookup fails, the method returns with no smelt
                    // label, and the next call tries the clone again.
                    return;
                }

                objSpawn.transform.parent = this.transform;
                objSpawn.transform.localScale = Vector3.one;
                objSpawn.transform.localPosition = startPos;

                EquipSmeltText = objSpawn.GetComponent<UILabel>();
                if (EquipSmeltText == null)
                {
                    return;
                }

                EquipSmeltText.fontSize = EQUIP_SMELT_FONT_SIZE;
                EquipSmeltText.overflowMethod = UILabel.Overflow.ResizeFreely;
                EquipSmeltText.supportEncoding = true;
                EquipSmeltText.pivot = UIWidget.Pivot.BottomLeft;
            }

            // A positive count shows "/N" in mustard, placed right of the enhance label by its
            // current width plus 1 and raised by 1. Example: enhance label at x=10 with width 24
            // puts the smelt text at x=35. The enhance text must be updated first so its width is
            // current, which SetEquipEnhanceAndSmelt ensures.
            if (smeltCount > 0)
            {
                EquipSmeltText.fontSize = EQUIP_SMELT_FONT_SIZE;
                EquipSmeltText.text = CorgiString.Format("{0}/{1}{2}", CorgiColor.BBC_COLOR_MUSTARD, smeltCount, CorgiColor.BBC_COLOR_END);
                EquipSmeltText.transform.SetLocalPositionX(startPos.x + EquipEnhanceText.width + 1f);
                EquipSmeltText.transform.SetLocalPositionY(startPos.y + 1f);
                EquipSmeltText.gameObject.SetActive(true);
            }
            else
            {
                EquipSmeltText.text = null;
                EquipSmeltText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Toggles the sprite component rather than its GameObject.
        /// </summary>
        private void ShowComingSoonTag(bool visible)
        {
            if (ComingSoonTag != null)
            {
                ComingSoonTag.enabled = visible;
            }
        }

        /// <summary>
        /// Only shows or hides the label; the text comes from SetItemName.
        /// </summary>
        public void SetDisplayName(bool display)
        {
            if (ItemNameLabel != null)
            {
                ItemNameLabel.gameObject.SetActive(display);
            }
        }

        public void SetSlotBG(string name)
        {
            SlotBGSpriteName = name;
        }

        /// <summary>
        /// Only stores the ticket for the hover tooltip; it neither clears the slot nor changes any
        /// widget.
        /// </summary>
        public void SetItem(SpecShopTicketSetInfo ticketInfo)
        {
            ShopTicketInfo = ticketInfo;
        }

        /// <summary>
        /// Dispatches on ItemType to the matching typed overload by downcasting. A null item or a
        /// failed cast leaves the slot untouched, and an unlisted type only logs an error.
        /// </summary>
        public void SetItem(IInventoryItem inventoryItem)
        {
            if (inventoryItem == null)
            {
                return;
            }

            switch (inventoryItem.ItemType)
            {
            case InventoryItemType.Equip:
                {
                    var equipItem = inventoryItem as EquipItem;
                    if (equipItem != null)
                    {
                        SetItem(equipItem);
                    }
                }
                break;
            // Goes to the private SkillItem overload, which is reached only through this dispatch
            // and SetItem(SpecSkillInfo).
            case InventoryItemType.Skill:
                {
                    var skillItem = inventoryItem as SkillItem;
                    if (skillItem != null)
                    {
                        SetItem(skillItem);
                    }
                }
                break;
            case InventoryItemType.Dust:
                {
                    var dustItem = inventoryItem as DustItem;
                    if (dustItem != null)
                    {
                        SetItem(dustItem);
                    }
                }
                break;
            case InventoryItemType.Scroll:
                {
                    var scrollItem = inventoryItem as ScrollItem;
                    if (scrollItem != null)
                    {
                        SetItem(scrollItem);
                    }
                }
                break;
            case InventoryItemType.Token:
                {
                    var tokenItem = inventoryItem as TokenItem;
                    if (tokenItem != null)
                    {
                        SetItem(tokenItem);
                    }
                }
                break;
            case InventoryItemType.Essence:
                {
                    var essenceItem = inventoryItem as EssenceItem;
                    if (essenceItem != null)
                    {
                        SetItem(essenceItem);
                    }
                }
                break;
            case InventoryItemType.Enhancer:
                {
                    var enhancerItem = inventoryItem as EnhancerItem;
                    if (enhancerItem != null)
                    {
                        SetItem(enhancerItem);
                    }
                }
                break;
            case InventoryItemType.Summons:
                {
                    var enhancerItem = inventoryItem as SummonItem;
                    if (enhancerItem != null)
                    {
                        SetItem(enhancerItem);
                    }
                }
                break;
            case InventoryItemType.Jewel:
                {
                    var jewelItem = inventoryItem as JewelItem;
                    if (jewelItem != null)
                    {
                        SetItem(jewelItem);
                    }
                }
                break;
            case InventoryItemType.Luxury:
                {
                    var luxuryItem = inventoryItem as LuxuryItem;
                    if (luxuryItem != null)
                    {
                        SetItem(luxuryItem);
                    }
                }
                break;
            case InventoryItemType.Boost:
                {
                    var boostItem = inventoryItem as BoostItem;
                    if (boostItem != null)
                    {
                        SetItem(boostItem);
                    }
                }
                break;
            case InventoryItemType.Stamina:
                {
                    var staminaItem = inventoryItem as StaminaItem;
                    if (staminaItem != null)
                    {
                        SetItem(staminaItem);
                    }
                }
                break;
            case InventoryItemType.Relic:
                {
                    var relicItem = inventoryItem as RelicItem;
                    if (relicItem != null)
                    {
                        SetItem(relicItem);
                    }
                }
                break;
            case InventoryItemType.FortuneCoin:
                {
                    var fortuneCoinItem = inventoryItem as FortuneCoinItem;
                    if (fortuneCoinItem != null)
                    {
                        SetItem(fortuneCoinItem);
                    }
                }
                break;
            case InventoryItemType.FortuneEquip:
                {
                    var fortuneEquiptem = inventoryItem as FortuneEquipItem;
                    if (fortuneEquiptem != null)
                    {
                        SetItem(fortuneEquiptem);
                    }
                }
                break;
            case InventoryItemType.SoulStone:
                {
                    var soulStoneItem = inventoryItem as SoulStoneItem;
                    if (soulStoneItem != null)
                    {
                        SetItem(soulStoneItem);
                    }
                }
                break;
            case InventoryItemType.SoulPiece:
                {
                    var soulPiece = inventoryItem as SoulPieceItem;
                    if (soulPiece != null)
                    {
                        SetItem(soulPiece);
                    }
                }
                break;
            default:
                Debug.LogError("unsupported itemType!!!");
                break;
            }
        }

        /// <summary>
        /// Builds a fresh SkillItem from the spec's code and binds it; Clear runs inside the
        /// SkillItem overload.
        /// </summary>
        public void SetItem(SpecSkillInfo specSkillInfo)
        {
            if (specSkillInfo == null)
            {
                return;
            }

            var skillItem = new SkillItem();
            skillItem.Load(specSkillInfo.code);
            SetItem(skillItem);
        }

        /// <summary>
        /// For each supported type, creates a new item, loads it by code and sets CurStack from the
        /// spec's stackCount before binding, so the count shown comes from the spec.
        /// SetItem(DropItem) temporarily overwrites stackCount to reuse this path. Skill, Equip and
        /// Relic are not handled here and fall to the error branch.
        /// </summary>
        public void SetItem(SpecItemInfo specItemInfo)
        {
            if (specItemInfo == null)
            {
                return;
            }

            // Runs before the type check, so an unsupported type still leaves an empty slot.
            Clear();
            switch (specItemInfo.itemType)
            {
            case InventoryItemType.Dust:
                {
                    var item = new DustItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Scroll:
                {
                    var item = new ScrollItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Token:
                {
                    var item = new TokenItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Essence:
                {
                    var item = new EssenceItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Enhancer:
                {
                    var item = new EnhancerItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Summons:
                {
                    var item = new SummonItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Jewel:
                {
                    var item = new JewelItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Luxury:
                {
                    var item = new LuxuryItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Boost:
                {
                    var item = new BoostItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.Stamina:
                {
                    var item = new StaminaItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.FortuneCoin:
                {
                    var item = new FortuneCoinItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.FortuneEquip:
                {
                    var item = new FortuneEquipItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.SoulStone:
                {
                    var item = new SoulStoneItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            case InventoryItemType.SoulPiece:
                {
                    var item = new SoulPieceItem();
                    item.Load(specItemInfo.code);
                    item.CurStack = specItemInfo.stackCount;
                    SetItem(item);
                }
                break;
            default:
                Debug.LogError("unsupported itemType!!!");
                break;
            }
        }

        /// <summary>
        /// Builds a fresh EquipItem from the spec's code; as it is not one of the player's own
        /// items, IsEquipped depends on whether any character holds its id.
        /// </summary>
        public void SetItem(SpecEquipInfo specEquipInfo)
        {
            if (specEquipInfo == null)
            {
                return;
            }

            Clear();
            var equipItem = new EquipItem();
            equipItem.Load(specEquipInfo.code);
            SetItem(equipItem);
        }

        /// <summary>
        /// Skill slots show a grade badge and a grade background. SlotBG is preferred and
        /// SkillScrollBG is used only when SlotBG is absent. Stack and SkillLevel keep their
        /// cleared values.
        /// </summary>
        void SetItem(SkillItem skillItem)
        {
            if (skillItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = skillItem;
            SetIcon(skillItem.IconName);
            this.SkillType = skillItem.SkillType;
            this.EquipGrade = EquipGrade.None;
            if (_showItemName)
            {
                SetItemName(skillItem.Name);
            }
            // Grade and premium are stored before the background names are built, because
            // SkillGradeBG takes _premium.
            _skillGrade = skillItem.SkillGrade;
            _premium = skillItem.Premium;
            if (SkillGradeBG != null)
            {
                SkillGradeBG.spriteName = SpriteNameStringHelper.SkillGradeType(skillItem.SkillGrade);
                SkillGradeBG.alpha = 1f;
                SkillGradeBG.gameObject.SetActive(true);
            }

            if (SlotBG != null)
            {
                SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(skillItem.SkillGrade, _premium, true);
                SlotBG.alpha = 1f;
                SlotBG.gameObject.SetActive(true);
            }
            else if (SkillScrollBG != null)
            {
                SkillScrollBG.spriteName = SpriteNameStringHelper.SkillGradeBG(skillItem.SkillGrade, _premium, true);
                SkillScrollBG.alpha = 1f;
                SkillScrollBG.gameObject.SetActive(true);
            }

            IsLocked = skillItem.IsLocked;

            IsNew = skillItem.IsNew;

            // Guarded because the skillLearnType setter uses SkillStatus and the disable cover
            // without null checks.
            if (SkillStatus != null)
            {
                skillLearnType = skillItem.SkillLearnStatusType;
            }
        }

        /// <summary>
        /// Character level 0 is passed on to GetIconName.
        /// </summary>
        public void SetItem(SkillBook skillBook)
        {
            SetItem(skillBook, 0);
        }

        /// <summary>
        /// Unlike the SkillItem overload, this one shows the book's level and leaves InventoryItem
        /// null after Clear, so hovering opens no item tooltip unless a shop ticket is set.
        /// </summary>
        public void SetItem(SkillBook skillBook, int characterLevel)
        {
            if (skillBook == null)
            {
                return;
            }

            Clear();
            // The icon name depends on the character level passed in.
            SetIcon(skillBook.GetIconName(characterLevel));
            this.SkillType = skillBook.SkillType;
            this.SkillLevel = skillBook.Level;
            this.EquipGrade = EquipGrade.None;
            _skillGrade = skillBook.SkillGrade;
            _premium = skillBook.Premium;
            if (SkillGradeBG != null)
            {
                SkillGradeBG.spriteName = SpriteNameStringHelper.SkillGradeType(skillBook.SkillGrade);
                SkillGradeBG.alpha = 1f;
                SkillGradeBG.gameObject.SetActive(true);
            }

            if (SlotBG != null)
            {
                SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(skillBook.SkillGrade, _premium, true);
                SlotBG.alpha = 1f;
                SlotBG.gameObject.SetActive(true);
            }
        }

        void SkillDisable(bool isDisable)
        {
            DisableCoverSprite.gameObject.SetActive(isDisable);
        }

        /// <summary>
        /// Clears first, so a skill whose SkillBook is null leaves an empty slot.
        /// </summary>
        public void SetSkill(Skill skill)
        {
            if (skill == null)
            {
                return;
            }

            Clear();
            SetItem(skill.SkillBook);
        }

        /// <summary>
        /// Shows the stone's level instead of a stack count, and dims the slot with the disable
        /// cover when BindTrinket is non-empty. Lock and new flags are not applied for soul stones.
        /// </summary>
        public void SetItem(SoulStoneItem soulStone)
        {
            if (soulStone == null)
            {
                return;
            }

            Clear();
            InventoryItem = soulStone;
            SetIcon(soulStone.IconName);
            this.SkillLevel = soulStone.CurLevel;
            // 바인딩 아이템인 경우 어두운 배경을 씌워주는 옵션
            if (!String.IsNullOrEmpty(soulStone.BindTrinket) && DisableCoverSprite != null)
            {
                DisableCoverSprite.alpha = 1f;
                DisableCoverSprite.gameObject.SetActive(true);
            }
            if (_showItemName)
            {
                SetItemName(soulStone.Name);
            }
        }

        /// <summary>
        /// Stackable like the consumables below: count, lock and new flags come straight from the
        /// piece.
        /// </summary>
        public void SetItem(SoulPieceItem soulPiece)
        {
            if (soulPiece == null)
            {
                return;
            }

            Clear();
            InventoryItem = soulPiece;
            SetIcon(soulPiece.IconName);
            this.Stack = soulPiece.CurStack;
            this.IsLocked = soulPiece.IsLocked;
            this.IsNew = soulPiece.IsNew;
            if (_showItemName)
            {
                SetItemName(soulPiece.Name);
            }
        }

        /// <summary>
        /// The order matters: InventoryItem is set first because LuxuryCode, IsEquipped and IsNew
        /// read it, and IsEquipped runs before IsBinded because the bind icon hides while both are
        /// true.
        /// </summary>
        public void SetItem(EquipItem equipItem)
        {
            if (equipItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = equipItem;
            SetIcon(equipItem.IconName);
            // IntensionCount feeds the "+N" label and SmeltCount the "/N" label placed next to it.
            SetEquipEnhanceAndSmelt(equipItem.IntensionCount, equipItem.SmeltCount);
            this.EquipGrade = equipItem.EquipGrade;

            // Season 1 gear shows a jewel and the artifact cover, season 2 gear shows a luxury dot
            // or soul stone, and gear of neither season shows neither.
            if (equipItem.IsSeason1)
            {
                JewelCode = equipItem.JewelCode;
                SetArtifactCover();
            }
            else if (equipItem.IsSeason2)
            {
                LuxuryCode = equipItem.LuxuryCode;
            }

            // True when any of the player's characters has this id as a skill or as equipment.
            IsEquipped = IsEquippedItem(equipItem.Id);
            if (_showItemName)
            {
                SetItemName(equipItem.Name);
            }
            IsLocked = equipItem.IsLocked;
            IsNew = equipItem.IsNew;

            // Counts as bound only when the flag is set and a binding id is present.
            if (equipItem.IsBinding && equipItem.BindingId != null)
            {
                IsBinded = true;
            }
            else
            {
                IsBinded = false;
            }
        }

        /// <summary>
        /// Skipped in the Login_OutLobby phase and when there is no button sprite to copy. The copy
        /// is made once, placed at the slot's origin with unit scale, and reused; each call sets a
        /// fixed depth and the cover icon and enables it.
        /// </summary>
        void SetArtifactCover()
        {
            if (GamePhaseManager.Instance.GamePhase == EGamePhase.Login_OutLobby)
            {
                return;
            }

            if (_buttonSprite == null)
            {
                return;
            }

            if (_artifactCoverSprite == null)
            {
                var artifactCover = GameObject.Instantiate(_buttonSprite.gameObject) as GameObject;
                if (artifactCover != null)
                {
                    artifactCover.transform.parent = this.gameObject.transform;
                    artifactCover.transform.localPosition = Vector3.zero;
                    artifactCover.transform.localScale = Vector3.one;
                    _artifactCoverSprite = artifactCover.GetComponent<UISprite>();
                }
            }

            if (_artifactCoverSprite != null)
            {
                _artifactCoverSprite.depth = 29;
                _artifactCoverSprite.enabled = true;
                UIAtlasManager.Instance.SetIconSprite(_artifactCoverSprite, "icons2_0000001");
            }
        }

        /// <summary>
        /// Sets IsBinded, then colors the icon yellow when bound to the current character and blue
        /// otherwise. The sprite changes even while the icon is hidden, for example on equipped
        /// items.
        /// </summary>
        public void SetBinding(bool isBindingWithId, bool bindedToCurrentCharacter)
        {
            IsBinded = isBindingWithId;
            if (BindIcon != null)
            {
                if (bindedToCurrentCharacter)
                {
                    BindIcon.spriteName = CorgiConst.ICON_EQUIP_BIND_YELLOW;
                }
                else
                {
                    BindIcon.spriteName = CorgiConst.ICON_EQUIP_BIND_BLUE;
                }
            }
        }

        /// <summary>
        /// 강화 등급 대신 세트 장비 등급으로 표시한다
        /// </summary>
        /// <param name="equipItem"></param>
        /// <param name="charItem"></param>
        public void ShowSetBonusEffect(EquipItem equipItem, CharacterItem charItem)
        {
            // Replaces the grade frame with a set-bonus frame when the item gives a set bonus for
            // that character. The suffix is the grade's integer value minus 1, so a grade with
            // value 3 gives ui_inven_set_slot2. Only Rare to Epic grades change. It reads
            // _equipGrade, so it must run after SetItem(EquipItem), and a later bind or EquipGrade
            // set overwrites it.
            if (charItem == null || equipItem == null)
            {
                return;
            }

            if (equipItem.HaveSetBonus(charItem))
            {
                if (EquipGradeSprite != null && _equipGrade >= EquipGrade.Rare && _equipGrade <= EquipGrade.Epic)
                {
                    EquipGradeSprite.spriteName = string.Format("ui_inven_set_slot{0}", (int)_equipGrade - 1);
                }
            }
        }

        /// <summary>
        /// Stackable item pattern shared by the overloads below: clear, bind the item, set the icon
        /// and count, then the lock and new flags.
        /// </summary>
        public void SetItem(DustItem dustItem)
        {
            if (dustItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = dustItem;
            SetIcon(dustItem.IconName);
            // Example: 2500 dust shows as "2k".
            this.Stack = dustItem.CurStack;
            IsLocked = dustItem.IsLocked;
            // IsNew comes after InventoryItem is assigned, because the pulse decision reads the
            // bound item's CurStack.
            IsNew = dustItem.IsNew;
            if (_showItemName)
            {
                SetItemName(dustItem.Name);
            }
        }

        public void SetItem(ScrollItem scrollItem)
        {
            if (scrollItem == null)
            {
                return;
            }

            // Clear runs before binding, so leftovers from the previous item, such as a grade
            // frame or enhance label, are gone.
            Clear();
            InventoryItem = scrollItem;
            SetIcon(scrollItem.IconName);
            this.Stack = scrollItem.CurStack;
            IsLocked = scrollItem.IsLocked;
            IsNew = scrollItem.IsNew;
            if (_showItemName)
            {
                SetItemName(scrollItem.Name);
            }
        }

        public void SetItem(TokenItem tokenItem)
        {
            if (tokenItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = tokenItem;
            SetIcon(tokenItem.IconName);
            this.Stack = tokenItem.CurStack;
            IsLocked = tokenItem.IsLocked;
            IsNew = tokenItem.IsNew;
            if (_showItemName)
            {
                SetItemName(tokenItem.Name);
            }
        }

        public void SetItem(EssenceItem essenceItem)
        {
            if (essenceItem == null)
            {
                return;
            }

            // Name text is only written when ShowItemName was already true before this call.
            Clear();
            InventoryItem = essenceItem;
            SetIcon(essenceItem.IconName);
            this.Stack = essenceItem.CurStack;
            IsLocked = essenceItem.IsLocked;
            IsNew = essenceItem.IsNew;
            if (_showItemName)
            {
                SetItemName(essenceItem.Name);
            }
        }

        public void SetItem(StaminaItem staminaItem)
        {
            if (staminaItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = staminaItem;
            SetIcon(staminaItem.IconName);
            this.Stack = staminaItem.CurStack;
            IsLocked = staminaItem.IsLocked;
            IsNew = staminaItem.IsNew;
            if (_showItemName)
            {
                SetItemName(staminaItem.Name);
            }
        }

        public void SetItem(EnhancerItem enhancerItem)
        {
            if (enhancerItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = enhancerItem;
            SetIcon(enhancerItem.IconName);
            this.Stack = enhancerItem.CurStack;
            IsLocked = enhancerItem.IsLocked;
            IsNew = enhancerItem.IsNew;
            if (_showItemName)
            {
                SetItemName(enhancerItem.Name);
            }
        }

        public void SetItem(SummonItem summonItem)
        {
            if (summonItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = summonItem;
            SetIcon(summonItem.IconName);
            this.Stack = summonItem.CurStack;
            IsLocked = summonItem.IsLocked;
            IsNew = summonItem.IsNew;
            if (_showItemName)
            {
                SetItemName(summonItem.Name);
            }
        }

        public void SetItem(JewelItem jewelItem)
        {
            if (jewelItem == null)
            {
                return;
            }

            // Shown as a plain stacked item; JewelCode and JewelSprite are used only for jewels
            // socketed into equipment.
            Clear();
            InventoryItem = jewelItem;
            SetIcon(jewelItem.IconName);
            this.Stack = jewelItem.CurStack;
            IsLocked = jewelItem.IsLocked;
            IsNew = jewelItem.IsNew;
            if (_showItemName)
            {
                SetItemName(jewelItem.Name);
            }
        }

        public void SetItem(LuxuryItem luxuryItem)
        {
            if (luxuryItem == null)
            {
                return;
            }

            // Shown as a plain stacked item; the luxury dot icon is used only for equipment
            // through LuxuryCode.
            Clear();
            InventoryItem = luxuryItem;
            SetIcon(luxuryItem.IconName);
            this.Stack = luxuryItem.CurStack;
            IsLocked = luxuryItem.IsLocked;
            IsNew = luxuryItem.IsNew;
            if (_showItemName)
            {
                SetItemName(luxuryItem.Name);
            }
        }

        public void SetItem(BoostItem boostItem)
        {
            if (boostItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = boostItem;
            SetIcon(boostItem.IconName);
            this.Stack = boostItem.CurStack;
            IsLocked = boostItem.IsLocked;
            IsNew = boostItem.IsNew;
            if (_showItemName)
            {
                SetItemName(boostItem.Name);
            }
        }

        public void SetItem(FortuneCoinItem fortuneCoinItem)
        {
            if (fortuneCoinItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = fortuneCoinItem;
            SetIcon(fortuneCoinItem.IconName);
            this.Stack = fortuneCoinItem.CurStack;
            IsLocked = fortuneCoinItem.IsLocked;
            IsNew = fortuneCoinItem.IsNew;
            if (_showItemName)
            {
                SetItemName(fortuneCoinItem.Name);
            }
        }

        /// <summary>
        /// Shown as a stacked item even though its name refers to equipment.
        /// </summary>
        public void SetItem(FortuneEquipItem fortuneEquipItem)
        {
            if (fortuneEquipItem == null)
            {
                return;
            }

            Clear();
            InventoryItem = fortuneEquipItem;
            SetIcon(fortuneEquipItem.IconName);
            this.Stack = fortuneEquipItem.CurStack;
            IsLocked = fortuneEquipItem.IsLocked;
            IsNew = fortuneEquipItem.IsNew;
            if (_showItemName)
            {
                SetItemName(fortuneEquipItem.Name);
            }
        }

        /// <summary>
        /// A null relic sets the grade-1 front frame without clearing, so the rest of the slot
        /// keeps its state. Otherwise the frame name embeds the relic grade's integer value, so a
        /// grade with value 3 gives relic_slot_3_front, and the relic level uses the SkillLevel
        /// label.
        /// </summary>
        public void SetItem(RelicItem relicItem)
        {
            if (relicItem == null)
            {
                SlotBGSpriteName = "relic_slot_1_front";
                return;
            }

            Clear();
            InventoryItem = relicItem;
            SetIcon(relicItem.IconName);
            this.SkillLevel = relicItem.Level;

            SlotBGSpriteName = CorgiString.Format("relic_slot_{0}_front", (int)relicItem.EquipGrade);
            IsNew = relicItem.IsNew;

            if (ActiveGradeUpIcon != null)
            {
                // The level-up marker follows the player's check for this relic.
                var cond = Player.Instance.CheckRelicLevelUp(relicItem);
                ActiveGradeUpIcon.SetActive(cond);
            }
            if (_showItemName)
            {
                SetItemName(relicItem.Name);
            }
        }

        /// <summary>
        /// Like the plain relic overload, but it also marks the slot as a relic so Clear restores
        /// the relic background, and it shows a use counter.
        /// </summary>
        public void SetItem(RelicItem relicItem, int useCount)
        {
            if (relicItem == null)
            {
                SlotBGSpriteName = "relic_slot_1_front";
                return;
            }

            Clear();
            _relicGrade = relicItem.EquipGrade;
            _isRelic = true;

            InventoryItem = relicItem;
            SetIcon(relicItem.IconName);
            this.SkillLevel = relicItem.Level;

            if (SlotBG != null)
            {
                SlotBGSpriteName = CorgiString.Format("relic_slot_{0}_front", (int)relicItem.EquipGrade);
                SlotBG.alpha = 1f;
                SlotBG.gameObject.SetActive(true);
            }

            if (RelicUseCountText != null)
            {
                // A count at or above the infinite constant shows green infinite text; any other
                // positive count shows green "used/total"; zero or less shows red. Example:
                // useCount 2 with relicItem.UseCount 5 shows a green "2/5", and useCount 0 shows a
                // red "0/5".
                if (useCount > 0)
                {
                    if (useCount >= CorgiConst.RELIC_USE_INFINITE)
                    {
                        RelicUseCountText.text = CorgiString.Format("[00ff00]{0}[-]", CorgiConst.INFINITE);
                    }
                    else
                    {
                        RelicUseCountText.text = CorgiString.Format("[00ff00]{0}/{1}[-]", useCount, relicItem.UseCount);
                    }
                }
                else
                {
                    RelicUseCountText.text = CorgiString.Format("[ff0000]{0}/{1}[-]", useCount, relicItem.UseCount);
                }
                RelicUseCountText.gameObject.SetActive(true);
            }

            if (_showItemName)
            {
                SetItemName(relicItem.Name);
            }
        }

        /// <summary>
        /// Shows a skill almanac entry at a given grade and stores id for callers. No InventoryItem
        /// is bound, so the hover tooltip stays closed unless a shop ticket is set.
        /// </summary>
        public void SetItem(int id, SkillAlmanacInfo skillAlmanacInfo, SkillGradeType i_eGrade)
        {
            if (skillAlmanacInfo == null)
            {
                return;
            }

            Clear();

            _id = id;

            this.SetIcon(skillAlmanacInfo.GetSkillIconName(i_eGrade));
            if (ItemNameLabel != null)
            {
                // The name is formatted by grade and only written when the label exists, whatever
                // ShowItemName says.
                this.SetItemName(GameDataString.GetNameByGrade((int)i_eGrade, skillAlmanacInfo.GetSkillName(i_eGrade)));
            }
            this.SkillType = skillAlmanacInfo.GetSkillType(i_eGrade);

            if (SkillGradeBG != null)
            {
                SkillGradeBG.spriteName = SpriteNameStringHelper.SkillGradeType((int)i_eGrade);
                SkillGradeBG.alpha = 1f;
                SkillGradeBG.gameObject.SetActive(true);
            }

            if (SlotBG != null)
            {
                // _premium is not set by this overload; it holds whatever value the last skill
                // bind left, since Clear does not reset it.
                SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG((int)i_eGrade, _premium, true);
                SlotBG.alpha = 1f;
                SlotBG.gameObject.SetActive(true);
            }

            //아이콘 현재 등급에 대한 곧업데이트 여부로 체크
            ShowComingSoonTag(skillAlmanacInfo.IsComingSoon());

            // 현재 등급 배운 거에 대해서만 알파 값 세팅을 해준다,
            OnSetAlpha(skillAlmanacInfo.IsLearned(i_eGrade) ? 1f : 0.5f);
        }

        /// <summary>
        /// Sets alpha on every UIWidget under the slot, inactive ones included, and sets the alpha
        /// channel of each UIButton's four state colors while keeping their RGB. Called with 0.5
        /// for almanac grades not yet learned.
        /// </summary>
        private void OnSetAlpha(float i_fAlpha)
        {
            UIWidget[] widgets = this.gameObject.GetComponentsInChildren<UIWidget>(true);
            if (widgets != null)
            {
                foreach (var each in widgets)
                {
                    each.alpha = i_fAlpha;
                }
            }

            UIButton[] btns = this.gameObject.GetComponentsInChildren<UIButton>(true);
            if (btns != null)
            {
                foreach (UIButton btn in btns)
                {
                    btn.hover = new Color(btn.hover.r, btn.hover.g, btn.hover.b, i_fAlpha);
                    btn.pressed = new Color(btn.pressed.r, btn.pressed.g, btn.pressed.b, i_fAlpha);
                    btn.disabledColor = new Color(btn.disabledColor.r, btn.disabledColor.g, btn.disabledColor.b, i_fAlpha);
                    btn.defaultColor = new Color(btn.defaultColor.r, btn.defaultColor.g, btn.defaultColor.b, i_fAlpha);
                }
            }
        }

        /// <summary>
        /// None clears the slot; Skill and Equip look the spec up by code and bind a fresh item;
        /// Relic uses the drop's own item and overrides the level label position only for the
        /// count, showing Stack when above 1; all other types go through the item spec.
        /// </summary>
        public void SetItem(DropItem dropItem)
        {
            switch (dropItem.ItemType)
            {
            case InventoryItemType.None:
                Clear();
                break;
            case InventoryItemType.Skill:
                var specSkillInfo = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", dropItem.ItemCode);
                if (specSkillInfo != null)
                {
                    SetItem(specSkillInfo);
                }
                break;
            case InventoryItemType.Equip:
                var specEquipInfo = (SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", dropItem.ItemCode);
                if (specEquipInfo != null)
                {
                    SetItem(specEquipInfo);
                }
                break;
            case InventoryItemType.Relic:
                {
                    var relicItem = dropItem.Item as RelicItem;
                    if (relicItem != null)
                    {
                        SetItem(relicItem);
                        if (dropItem.Stack > 1)
                        {
                            this.Stack = dropItem.Stack;
                        }
                    }
                }
                break;
            default:
                var specItemInfo = (SpecItemInfo)CorgiStaticData.Instance.GetData("itemInfo", dropItem.ItemCode);
                if (specItemInfo != null)
                {
                    // The shared spec's stackCount is swapped to the drop's count only for the
                    // SetItem call and restored in finally, even if binding throws, so the static
                    // data keeps its value. Stack is then set again from the drop.
                    var specStackCount = specItemInfo.stackCount;
                    specItemInfo.stackCount = dropItem.Stack;
                    try
                    {
                        SetItem(specItemInfo);
                    }
                    finally
                    {
                        specItemInfo.stackCount = specStackCount;
                    }
                    this.Stack = dropItem.Stack;
                }
                break;
            }
        }

        /// <summary>
        /// For a single-line clamped label, when NGUI's processedText is a shortened form of the
        /// name and longer than 2 characters, its last two characters are replaced with "..".
        /// Example: "Ancient Sword" clamped to "Ancient Sw" (10 characters) becomes "Ancient ..".
        /// </summary>
        private void SetItemName(string itemName)
        {
            if (ItemNameLabel != null)
            {
                ItemNameLabel.text = itemName;
                ItemNameLabel.alpha = 1f;
                ItemNameLabel.gameObject.SetActive(true);

                if (ItemNameLabel.maxLineCount <= 1 && ItemNameLabel.overflowMethod == UILabel.Overflow.ClampContent)
                {
                    string processedText = ItemNameLabel.processedText;
                    int processedTextLength = processedText.Length;
                    if (!String.IsNullOrEmpty(processedText) && itemName != processedText && processedTextLength < itemName.Length && processedTextLength > 2)
                    {
                        ItemNameLabel.text = CorgiString.Format("{0}..", processedText.Substring(0, processedTextLength - 2));
                    }
                }
            }
        }

        /// <summary>
        /// Scans every character of the player; a null id returns false without scanning.
        /// </summary>
        protected bool IsEquippedItem(string id)
        {
            if (id != null)
            {
                foreach (var charInfo in Player.Instance.CharList)
                {
                    if (charInfo != null)
                    {
                        if (charInfo.HasSkill(id) || charInfo.HasEquip(id))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A non-positive time snaps to the enlarged scale immediately; otherwise it tweens there
        /// with an ease-out-cubic curve.
        /// </summary>
        public virtual void ScaleUp(float tweenTime)
        {
            if (tweenTime <= 0)
            {
                this.gameObject.transform.localScale = Vector3.one * CorgiConst.SKILL_SLOT_SCALE_UP_RATIO;
            }
            else
            {
                LeanTween.scale(this.gameObject, Vector3.one * CorgiConst.SKILL_SLOT_SCALE_UP_RATIO, tweenTime).setEase(LeanTweenType.easeOutCubic);
            }
        }

        /// <summary>
        /// A non-positive time snaps back to unit scale; otherwise it tweens with the default
        /// easing, unlike ScaleUp.
        /// </summary>
        public virtual void ScaleDown(float tweenTime)
        {
            if (tweenTime <= 0)
            {
                this.gameObject.transform.localScale = Vector3.one;
            }
            else
            {
                LeanTween.scale(this.gameObject, Vector3.one, tweenTime);
            }
        }

        /// <summary>
        /// buttonId is not used. The delegate takes priority; the message is sent with
        /// DontRequireReceiver, so an owner without a handler raises no error.
        /// </summary>
        public override void OnClickSlot(int buttonId)
        {
            if (onClickSlot != null)
            {
                onClickSlot(this);
            }
            else if (_owner != null)
            {
                _owner.SendMessage("OnClickSlot", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// The owner gets the message only when it carries an InventoryPanel or a RelicDialog
        /// component; the delegate is called afterwards either way.
        /// </summary>
        public void OnPressingSlot(int buttonId)
        {
            if (_owner != null && _owner.GetComponent<InventoryPanel>())
            {
                _owner.SendMessage("OnPressingSlot", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }

            if (_owner != null && _owner.GetComponent<RelicDialog>())
            {
                _owner.SendMessage("OnPressingSlot", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }

            if (onPressingSlot != null)
            {
                onPressingSlot(this);
            }
        }

        /// <summary>
        /// A shop ticket takes precedence over the bound item. In both cases nothing opens while
        /// any parent scroll view is dragging, and an already open tooltip is not refreshed.
        /// </summary>
        public override void OnMouseOverSlot(int buttonId)
        {
            var itemTooltip = GamePhaseManager.Instance.GetItemTooltip();

            var scrollViews = GetComponentsInParent<UIScrollView>();

            if (ShopTicketInfo != null)
            {
                if (scrollViews != null)
                {
                    foreach (var scrollView in scrollViews)
                    {
                        if (scrollView.isDragging)
                        {
                            return;
                        }
                    }
                }

                if (itemTooltip != null && !itemTooltip.IsOpen)
                {
                    itemTooltip.Active = true;
                    itemTooltip.Clear();
                    itemTooltip.SetTooltip(ShopTicketInfo);
                    itemTooltip.Open();
                }

                return;
            }

            // Without a ticket or a bound item, for example after SetItem(SkillBook), hovering
            // does nothing.
            if (_inventoryItem == null)
            {
                return;
            }

            if (scrollViews != null)
            {
                foreach (var scrollView in scrollViews)
                {
                    if (scrollView.isDragging)
                    {
                        return;
                    }
                }
            }

            if (itemTooltip != null && !itemTooltip.IsOpen)
            {
                itemTooltip.Active = true;
                itemTooltip.Clear();
                itemTooltip.SetTooltip(_inventoryItem);
                itemTooltip.Open();
            }
        }

        /// <summary>
        /// Closing the tooltip is left to the tooltip itself; leaving the slot does nothing here.
        /// </summary>
        public override void OnMouseOutSlot(int buttonId)
        {
        }
    }
}
