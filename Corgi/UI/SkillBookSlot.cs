/*
 * Shows a skill book in an inventory slot: icon, type icon, level, grade background and text, an
 * optional name and experience bar, and whether any of the player's characters has it. Every
 * SetItem and SetSkill overload ends in SetItem(SkillBook, int), which clears the slot and then
 * fills each assigned widget, skipping unassigned ones. Property setters such as SkillType,
 * SkillLevel and IsEquipped update their widgets as they store values, so Clear resets the display
 * by assigning defaults. Clicks reach an inventory owner and a callback, and hovering opens the
 * shared tooltip for non-blank books.
 */
using System;
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Spec;

namespace Corgi.UI
{
	public class SkillBookSlot : BaseSlot
    {
		public delegate void ClickSkillBookSlotCallback(SkillBookSlot slot);
		public ClickSkillBookSlotCallback onClickSlot;

        public UISprite         SkillTypeIcon;
        public UISprite			SkillGradeBG;
        public UILabel          SkillGradeText;
        public UISprite			EquipIcon;
        public UILabel			EquipText;
        public UILabel			SkillLevelText;
        public UILabel          ItemNameLabel;

        public UISprite         SkillExpBarBg;
        public UISprite         SkillExpBar;
        public UILabel          SkillExpLabel;

        public UISprite         ActiveGradeUpIcon;

        private SkillBook       _skillbook;
        private bool            _isEquipped;
        private SkillType       _skillType;
        private int             _skillLevel;
        private int             _skillGrade;

        /// <summary>
        /// Inspector switches, both off by default, so the name and experience widgets stay hidden
        /// after Clear unless enabled.
        /// </summary>
        public bool             showItemName = false;
        public bool             showExpBar = false;

        [NonSerialized]
        protected GameObject    _owner;

        public void SetOwner(GameObject owner)
        {
            _owner = owner;
        }

		public SkillBook SkillBook
		{
			get { return _skillbook; }
		}

        public bool IsEquipped
        {
            get { return _isEquipped; }
            set
            {
                _isEquipped = value;
                if (EquipIcon != null)
                {
                    // Alpha is reset to 1 before toggling, so a widget faded elsewhere is fully
                    // visible when shown.
                    EquipIcon.alpha = 1;
                    EquipIcon.gameObject.SetActive ( value );
                }
                if (EquipText != null)
                {
                    EquipText.alpha = 1;
                    EquipText.gameObject.SetActive ( value );
                }
            }
        }

        public SkillType SkillType
        {
            get { return _skillType; }
            set
            {
                _skillType = value;
                if (SkillTypeIcon != null)
                {
                    // Only types from Attack to Etc get a sprite, named by the prefix followed by
                    // the enum's integer value; None and any other value get the null sprite.
                    if ( _skillType >= SkillType.Attack && _skillType <= SkillType.Etc )
                    {
                        sb.Remove(0, sb.Length);
                        sb.AppendFormat("{0}{1}", CorgiConst.SKILL_TYPE_PREFIX, (int) _skillType );
                        SkillTypeIcon.spriteName = sb.ToString();
                    }
                    else
                    {
                        SkillTypeIcon.spriteName = CorgiConst.NULL_SPRITE;
                    }
                }
            }
        }

        public int SkillLevel
        {
            get { return _skillLevel; }
            set
            {
                _skillLevel = value;
                if (SkillLevelText != null)
                {
                    // A positive level shows the localized lv text, a dot and the number, e.g.
                    // level 3 gives that text followed by ".3"; zero or less empties the label.
                    if (_skillLevel > 0)
                    {
                        string str = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "lvText");
                        sb.Remove(0, sb.Length);
                        sb.AppendFormat("{0}.{1}", str, _skillLevel);
                        SkillLevelText.text = sb.ToString();
                    }
                    else
                    {
                        SkillLevelText.text = null;
                    }
                }
            }
        }

		public void Clear()
		{
			// Resets through the property setters so labels and icons follow, then hides every
			// optional widget and restores the grade-0 background.
			base.Clear();

            SkillLevel = 0;
            SkillType = SkillType.None;
            IsEquipped = false;
            IsSelected = false;

            if (DisableCoverSprite != null)
            {
                DisableCoverSprite.gameObject.SetActive(false);
            }

            if ( ItemNameLabel != null )
            {
                ItemNameLabel.gameObject.SetActive(false);
            }
            if ( SkillGradeBG != null )
            {
                SkillGradeBG.gameObject.SetActive(false);
            }
            if (SkillExpBarBg != null)
            {
                SkillExpBarBg.gameObject.SetActive(false);
            }
            if ( SkillExpBar != null )
            {
                SkillExpBar.gameObject.SetActive(false);
            }
            if ( SkillExpLabel != null )
            {
                SkillExpLabel.gameObject.SetActive(false);
            }
            if( SkillGradeText != null  )
            {
                SkillGradeText.gameObject.SetActive(false);
            }
            if (ActiveGradeUpIcon != null)
            {
                ActiveGradeUpIcon.gameObject.SetActive(false);
            }

            SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(0, 0, true);

            // With no skill book, OnMouseOverSlot opens no tooltip and the SkillBook property
            // returns null.
            _skillbook = null;
		}

        public void SetItem(SpecSkillInfo specSkillInfo)
        {
            SetItem(specSkillInfo, 0);
        }

        /// <summary>
        /// characterLevel only affects which icon name the skill book returns; the shorter
        /// overloads pass 0.
        /// </summary>
        public void SetItem(SpecSkillInfo specSkillInfo, int characterLevel)
        {
            if ( specSkillInfo == null )
            {
                return;
            }

            SkillBook skillBook = new SkillBook();
            // A fresh SkillBook is loaded from the spec's code and skill level, and this slot
            // keeps it as _skillbook.
            skillBook.Load(specSkillInfo.code, specSkillInfo.skillLevel, 0);
            SetItem(skillBook, characterLevel);
            skillBook = null;
        }

		public void SetItem(SkillBook skillBook)
		{
            SetItem(skillBook, 0);
		}

        public void SetItem(SkillBook skillBook, int characterLevel)
        {
            if ( skillBook == null )
            {
                return;
            }
            // Clearing first hides widgets turned on for a previous item before this item's
            // widgets are enabled.
            Clear();
			_skillbook = skillBook;

            SetIcon(skillBook.GetIconName(characterLevel));

            SkillType = skillBook.SkillType;
            SkillLevel = skillBook.Level;

			// Each widget block sets alpha to 1 and activates its object, since Clear only
			// deactivated it.
			if ( SkillGradeBG != null )
			{
                SkillGradeBG.spriteName = SpriteNameStringHelper.SkillGradeType(skillBook.SkillGrade);
                SkillGradeBG.alpha = 1;
                SkillGradeBG.gameObject.SetActive(true);
			}

			if ( SlotBG != null )
			{
				SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(skillBook.SkillGrade, skillBook.Premium, true);
                SlotBG.alpha = 1;
                SlotBG.gameObject.SetActive(true);
			}

			if ( SkillGradeText != null )
			{
                SkillGradeText.text = skillBook.GetTooltipGradeName();
                SkillGradeText.alpha = 1;
				SkillGradeText.gameObject.SetActive(true);
			}

            // The grade-up marker appears only for a book at maximum level for which the player
            // reports that a grade-up is possible.
            if (ActiveGradeUpIcon != null && _skillbook.IsLevelMax && Singleton<Player>.Instance.CheckSkillGradeUp(skillBook.Code))
            {
                ActiveGradeUpIcon.gameObject.SetActive(true);
            }
			

            if ( showExpBar == true )
            {
                float expPer = 0;
                // Equal experience counts as full, which also yields 1 rather than a NaN ratio
                // when both values are 0; otherwise e.g. CurExp 30 of MaxExp 120 gives 0.25.
                if (skillBook.CurExp == skillBook.MaxExp)
                {
                    expPer = 1;
                }
                else
                {
                    expPer = ((float)skillBook.CurExp / (float)skillBook.MaxExp);
                }

                if ( SkillExpBarBg != null )
                {
                    SkillExpBarBg.alpha = 1;
                    SkillExpBarBg.gameObject.SetActive(true);
                }

                if ( SkillExpBar != null )
                {
                    SkillExpBar.alpha = 1;
                    SkillExpBar.fillAmount = expPer;
                    SkillExpBar.gameObject.SetActive(true);
                }

                if ( SkillExpLabel != null )
                {
                    SkillExpLabel.alpha = 1;

                    SkillExpLabel.gameObject.SetActive(true);
                    // At max experience the label shows localized max text; otherwise the ratio as
                    // a truncated percentage, so 0.25 shows 25% and 0.999 shows 99%.
                    if (skillBook.IsExpMax == true)
                    {
                        SkillExpLabel.text = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.labelString, "maxSkillExpText");
                    }
                    else
                    {
                        SkillExpLabel.text = CorgiString.Format("{0}%", (int)(expPer * 100));
                    }
                }
            }

            if (showItemName && ItemNameLabel != null)
            {
                ItemNameLabel.alpha = 1;

                ItemNameLabel.text = skillBook.Name;
				ItemNameLabel.gameObject.SetActive(true);
            }

            // Equip state is looked up only when both the icon and text widgets are assigned;
            // otherwise IsEquipped stays false from Clear.
            if ( EquipIcon != null && EquipText != null )
            {
                IsEquipped = IsEquippedItem(skillBook.Id);
            }
        }

        public void SetSkill(Skill skill)
        {
            SetSkill(skill, 0);
        }

        public void SetSkill(Skill skill, int characterLevel)
        {
            // A null skill leaves the slot unchanged; otherwise its SkillBook is shown through
            // SetItem.
            if (skill == null)
            {
                return;
            }
            SetItem(skill.SkillBook, characterLevel);
        }

        protected bool IsEquippedItem(string id)
        {
            // Scans every character of the player and returns true as soon as one lists the id
            // among its skills or equipment; a null id, or a list with only null entries, gives
            // false.
            if ( id != null )
            {
                foreach ( CharacterItem charItem in Singleton<Player>.Instance.CharList )
                {
                    if ( charItem != null )
                    {
                        if ( charItem.HasSkill(id) || charItem.HasEquip(id) )
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

		public override void OnClickSlot(int buttonId)
		{
                // Same routing as other slots: SendMessage to an owner that has an InventoryPanel,
                // then the onClickSlot callback.
                if(_owner != null && _owner.GetComponent<InventoryPanel>())
                    _owner.SendMessage("OnClickSlot", base.gameObject, SendMessageOptions.DontRequireReceiver);
				
                if ( onClickSlot != null )
                {
					onClickSlot( this );
                }
		}

		public override void OnMouseOverSlot(int buttonId)
		{
            if (_skillbook != null)
			{
                // Hovering during a drag of any ancestor scroll view opens nothing.
                UIScrollView[] scrollViews = GetComponentsInParent<UIScrollView>();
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

				ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
				if ( tooltip != null )
				{
					// Blank skill books and an already open tooltip are skipped; unlike
					// PassiveSlot, tooltip.Active is not set here.
					if ( tooltip.IsOpen == false && _skillbook != null && _skillbook.IsBlank == false )
					{
						tooltip.Clear();
						tooltip.SetTooltip(_skillbook);
						tooltip.Open();
					}
				}
			}
        }

        /// <summary>
        /// Mouse-out does nothing, so this slot does not close the tooltip.
        /// </summary>
        public override void OnMouseOutSlot(int buttonId)
        {
        }
    }
}
