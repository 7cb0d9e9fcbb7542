/*
 * Displays one passive skill of a character and marks it locked or unlocked. The public SetItem
 * stores the character and spec, builds a SkillBook from the spec, and the inner SetItem resets
 * the slot, shows icon and grade background, then sets PassiveLock. A locked slot reveals an
 * overlay and a red label with the character level needed for that passive. Clicks go to an
 * inventory owner and a callback, and hovering opens the shared item tooltip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Corgi.GameLogic;
using Corgi.Spec;


namespace Corgi.UI
{
	public class PassiveSlot : BaseSlot
	{
		public delegate void ClickSkillBookSlotCallback(PassiveSlot slot);
		public ClickSkillBookSlotCallback onClickSlot;

        public UISprite passiveLockBG;
        public UILabel passiveReqLevelLabel;

        private CharacterItem _charItem;
        private SpecSkillInfo _spec;
		private SkillBook _skillbook;


        private bool _passiveLock = false;
        

        [NonSerialized]
        protected GameObject _owner;

        public bool PassiveLock
        {
            get 
            {
                return _passiveLock;
            }
            set
            {
                _passiveLock = value;

                if (passiveLockBG != null)
                {
                    // The overlay and requirement label are shown or hidden by alpha, not by
                    // deactivating their objects.
                    passiveLockBG.alpha = _passiveLock ? 1: 0;
                }
                if (passiveReqLevelLabel != null)
                {
                    passiveReqLevelLabel.alpha = _passiveLock ? 1 : 0;
                }

                if (_passiveLock)
                {
                    // pos is this skill's position in the character's PassiveList and indexes
                    // gradeReqLevel; e.g. with PassiveList [101, 205, 310] and spec code 205, the
                    // loop breaks at i = 1 and gradeReqLevel[1] is displayed.
                    int pos = 0;

                    SpecCharacterInfo data = Singleton<CorgiStaticData>.Instance.GetData("characterInfo", _charItem.Code) as SpecCharacterInfo;
                    for (int i = 0; i < _charItem.PassiveList.Count; i++)
                    {
                        int code = (int)_charItem.PassiveList[i];
                        if (code == _spec.Code)
                        {
                            break;
                        }

                        ++pos;
                    }

                    int reqLevel = data.gradeReqLevel[pos];

                    if (passiveReqLevelLabel != null)
                    {
                        // The bracketed hex and [-] are NGUI color markup that tint the level text
                        // and then restore the previous color.
                        passiveReqLevelLabel.text = CorgiString.Format("[D94F35]Lv.{0}[-]", reqLevel);
                    }
                }
            }
        }

        public void SetOwner(GameObject owner)
        {
            _owner = owner;
        }

        public void Clear()
        {
            base.Clear();

            IsSelected = false;

            if (DisableCoverSprite != null)
            {
                DisableCoverSprite.enabled = false;
            }

            SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(0, 0, true);
        }

		public void SetItem(CharacterItem charItem, SpecSkillInfo specSkillInfo)
		{
			if (specSkillInfo == null)
			{
				return;
			}

            // Stored before the SkillBook is built because the inner SetItem and the PassiveLock
            // setter read both to work out the lock and required level.
            _charItem = charItem;
            _spec = specSkillInfo;

			SkillBook skillBook = new SkillBook();
            skillBook.Load(specSkillInfo.code, specSkillInfo.skillLevel, 0);
			SetItem ( skillBook );
		}


		void SetItem(SkillBook skillBook)
		{
            if (skillBook == null)
            {
                return;
            }
			Clear();
			_skillbook = skillBook;

			SetIcon(skillBook.IconName);


			if(SlotBG != null)
			{
				SlotBGSpriteName = SpriteNameStringHelper.SkillGradeBG(skillBook.SkillGrade, skillBook.Premium, true);
				SlotBG.enabled = true;
			}

            if (_charItem != null)
            {
                // Starts locked, which also fills in the required-level label, and unlocks only if
                // the skill code appears in the character's ActivePassiveList.
                PassiveLock = true;

                List<long> equippedActiveSkills = _charItem.ActivePassiveList;
                foreach (long skillCode in equippedActiveSkills)
                {
                    if (_spec.Code == skillCode)
                    {
                        PassiveLock = false;
                        break;
                    }
                }
            }
		}
        
        public override void OnClickSlot(int buttonId)
        {
                // The owner is notified with Unity's SendMessage only when it carries an
                // InventoryPanel; DontRequireReceiver avoids an error if it has no OnClickSlot
                // method. The delegate runs afterwards either way.
                if(_owner != null && _owner.GetComponent<InventoryPanel>())
                    _owner.SendMessage("OnClickSlot", base.gameObject, SendMessageOptions.DontRequireReceiver);

                if (onClickSlot != null)
                {
                    onClickSlot(this);
                }
        }
        
		public override void OnMouseOverSlot(int buttonId)
		{
			if (_skillbook != null )
			{
				// No tooltip while any ancestor scroll view is being dragged, so dragging across
				// slots does not pop tooltips.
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

                // An already open tooltip is left untouched; otherwise it is activated, refilled
                // with this skill book and opened.
                if ( tooltip != null && tooltip.IsOpen == false )
				{
                    tooltip.Active = true;
                    tooltip.Clear();
                    tooltip.SetTooltip(_skillbook);
                    tooltip.Open();

					return;
				}
			}
		}
	}
}
