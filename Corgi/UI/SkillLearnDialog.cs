/*
 * Lets the player learn a skill scroll onto one of their characters. Depending on what the
 * selected character already owns, it shows either a new-skill page (the scroll beside the level-1
 * book it yields) or an update page (the character's current book beside the result).
 * cachedSkillItem, set through SetSkillScrollItem, is read by SetSelectCharacter and
 * OnOpenComplete, so it must be set before Open. OnSelectCharacterSlot stores selectedCharacterId
 * and refreshes the pages. The learn button asks for confirmation, except during a forced
 * tutorial, then sends a SkillLearn request. The callback hides the main panel and runs the effect
 * coroutine, which ends with the result tooltip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi.Protocol;
using Corgi.Spec;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class SkillLearnDialog : DialogBase
    {
        /// <summary>
        /// Widgets for one half of a page. Each page uses indices 0 and 1 of its array, so both
        /// arrays need at least two entries.
        /// </summary>
        [System.Serializable]
        public class SubPageSkillInfo
        {
            public UILabel LabelName;
            public UILabel LabelInfo;
            public UILabel LabelDesc;
            public InventorySlot skillScrollSlot;
            public SkillBookSlot skillBookSlot;
            public SkillTurnCostInfo skillBookTurnCostInfo;
            public CharacterIconList charIconList;

            public void Init()
            {
                if(charIconList != null)
                {
                    charIconList.Init();
                }
            }
            /// <summary>
            /// Only repositions the character icon grid; labels and slots keep their contents until
            /// the next fill.
            /// </summary>
            public void Reset()
            {
                if(charIconList != null)
                {
                    charIconList.grid.Reposition();
                }
            }
        }

        public CharacterSelectSlotListPanel characterSelectPanel;

        /// <summary>
        /// Write-only switch: true sets mainPanel's alpha to 0 and false sets it to 1. Nothing
        /// happens when no panel is assigned.
        /// </summary>
        public bool HideSkillLearnPanel
        {
            set
            {
                if(mainPanel != null)
                {
                    mainPanel.alpha = !value ? 1.0f : 0.0f;
                }
            }
        }
        public UIPanel mainPanel;

        /// <summary>
        /// Same alpha switch as HideSkillLearnPanel, applied to resultPanel.
        /// </summary>
        public bool HideResultPanel
        {
            set
            {
                if(resultPanel != null)
                {
                    resultPanel.alpha = !value ? 1.0f : 0.0f;
                }
            }
        }
        public UIPanel resultPanel;
        public GameObject NewSkillPageGo, UpdateSkillPageGo;
        public SubPageSkillInfo[] subNewSkillInfo;
        public SubPageSkillInfo[] subUpdateSkillInfo;
        public UILabel skillScrollAreadyLabel;
        public SkillBookSlot resultSkillbookSlot;
        /// <summary>
        /// Scroll being learned. SetSkillScrollItem and SetUpdateSkillBookItem set it;
        /// SetSelectCharacter, OnOpenComplete and the learn button read it.
        /// </summary>
        private SkillItem cachedSkillItem;
        /// <summary>
        /// Book returned by a successful learn request, kept so OnShowResultSkillbookPreview can
        /// display it.
        /// </summary>
        private SkillBook cachedResultSkillBook;

        void OnDestroy()
        {
            cachedSkillItem = null;
            cachedResultSkillBook = null;
            cachedCharacterItem = null;
        }

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SkillLearnDialog;
            base.Awake();
        }

        /// <summary>
        /// Both pages start inactive and the result panel transparent. SetSkillScrollItem or
        /// SetSelectCharacter turns one page on later.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            for(int i=0; i<2; i++)
            {
                subNewSkillInfo[i].Init();
                subUpdateSkillInfo[i].Init();
            }

            if( this.NewSkillPageGo != null ) this.NewSkillPageGo.SetActive(false);
            if( this.UpdateSkillPageGo != null ) this.UpdateSkillPageGo.SetActive(false);

            HideResultPanel = true;
        }

        /// <summary>
        /// Opening without a character leaves no preset, so OnOpenComplete filters by the scroll's
        /// allowed characters and picks the first enabled slot.
        /// </summary>
        public override void Open()
        {
            Open(null);
        }

        /// <summary>
        /// Empty until a character slot is picked. The learn button, its confirm handler and
        /// OnClickToSkillbookButton all look up the character by this id.
        /// </summary>
        private string selectedCharacterId = string.Empty;
        private CharacterItem cachedCharacterItem;
        /// <summary>
        /// The character panel is reset and hidden here and is filled and shown only in
        /// OnOpenComplete. With a null character, SetSelectCharacter returns at once and the page
        /// stays as SetSkillScrollItem left it.
        /// </summary>
        public void Open(CharacterItem selectCharItem)
        {
            base.Open();
            cachedCharacterItem = selectCharItem;
            characterSelectPanel.SetOwner(gameObject);
            characterSelectPanel.Reset();
            characterSelectPanel.gameObject.SetActive(false);

            for(int i=0; i<2; i++)
            {
                subNewSkillInfo[i].Reset();
                subUpdateSkillInfo[i].Reset();
            }

            SetSelectCharacter(selectCharItem);

            HideSkillLearnPanel = false;
            HideResultPanel = true;
        }
        /// <summary>
        /// Adds one slot for each of the player's characters, numbered from 0. With a preset
        /// character, only its CharType is enabled and that character is selected by id. Otherwise
        /// the scroll's EnableCharList is the filter, the selection is cleared with -1, and the
        /// first enabled slot is selected.
        /// </summary>
        protected override void OnOpenComplete()
        {
            base.OnOpenComplete();
            characterSelectPanel.gameObject.SetActive(true);

            CharacterItem selectedChar = cachedCharacterItem;
            int slotNo = 0;
            foreach(CharacterItem item in Singleton<Player>.Instance.CharList)
            {
                characterSelectPanel.AddCharacterSlot(slotNo++, item);
            }
            if(selectedChar != null)
            {
                List<CharacterType> filterList = new List<CharacterType>();
                filterList.Add(selectedChar.CharType);
                characterSelectPanel.SetEnableFilter(filterList);
                characterSelectPanel.SelectSlot(selectedChar.Id);
            }
            else
            {
                characterSelectPanel.SetEnableFilter(cachedSkillItem.EnableCharList);
                characterSelectPanel.SelectSlot(-1);
                characterSelectPanel.SelectFirstEnabledSlot();
            }
            
        }

        /// <summary>
        /// Looks for the character's book with the same base skill as the scroll. Book grade 2 with
        /// scroll grade 3 gives the update page. Equal grades with scroll premium above book
        /// premium also give the update page. Any other existing book only turns on the already
        /// label and leaves the pages as they were. No book gives the new-skill page.
        /// </summary>
        private void SetSelectCharacter(CharacterItem charItem)
        {
            if(charItem == null)
            {
                return;
            }

            SkillBook existsBook = charItem.FindSkillBookByBaseSkill(this.cachedSkillItem.BaseSkillCode);
            if(existsBook != null)
            {
                if(this.cachedSkillItem.SkillGrade > existsBook.SkillGrade)
                {
                    if(skillScrollAreadyLabel != null)
                    {
                        skillScrollAreadyLabel.gameObject.SetActive(true);
                    }
                    // Update 스킬 북
                    SetUpdateSkillBookItem(existsBook, this.cachedSkillItem);
                }
                else if(this.cachedSkillItem.SkillGrade == existsBook.SkillGrade &&
                        this.cachedSkillItem.Premium > existsBook.Premium)
                {
                    if(skillScrollAreadyLabel != null)
                    {
                        skillScrollAreadyLabel.gameObject.SetActive(true);
                    }
                    // Update 스킬 북
                    SetUpdateSkillBookItem(existsBook, this.cachedSkillItem);
                }
                else
                {
                    if(skillScrollAreadyLabel != null)
                    {
                        skillScrollAreadyLabel.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // New 스킬 북
                SetSkillScrollItem(this.cachedSkillItem);
            }
        }

        /// <summary>
        /// The optional slot and icon list are null-checked, but the three labels must be assigned.
        /// </summary>
        private void SetSubSkillScrollInfo(SubPageSkillInfo subSkillInfo, SkillItem skillItem)
        {
            if(subSkillInfo.skillScrollSlot != null)
            {
                subSkillInfo.skillScrollSlot.Clear();
                subSkillInfo.skillScrollSlot.SetItem(skillItem);
            }

            if(subSkillInfo.charIconList != null)
            {
                subSkillInfo.charIconList.SetCharacterIcon(skillItem.EnableCharList, false);
            }
            subSkillInfo.LabelName.text = skillItem.GetTooltipTitle();
            subSkillInfo.LabelInfo.text = skillItem.GetTooltipInfo(); 
            subSkillInfo.LabelDesc.text = skillItem.GetTooltipDesc();
        }
        
        /// <summary>
        /// Same fill as SetSubSkillScrollInfo but for a book: it also turns on the slot's exp bar
        /// and sets the turn cost widget when present.
        /// </summary>
        private void SetSubSkillBookInfo(SubPageSkillInfo subSkillInfo, SkillBook skillbook)
        {
            if(subSkillInfo.skillBookSlot != null)
            {
                subSkillInfo.skillBookSlot.Clear();
                subSkillInfo.skillBookSlot.showExpBar = true;
                subSkillInfo.skillBookSlot.SetItem(skillbook);
            }

            if(subSkillInfo.charIconList != null)
            {
                subSkillInfo.charIconList.SetCharacterIcon(skillbook.EnableCharacter, false);
            }

            subSkillInfo.LabelName.text = skillbook.GetTooltipTitle();
            subSkillInfo.LabelInfo.text = skillbook.GetTooltipInfo();
            subSkillInfo.LabelDesc.text = skillbook.GetTooltipDesc();

            if(subSkillInfo.skillBookTurnCostInfo != null)
            {
                subSkillInfo.skillBookTurnCostInfo.SetSkillInfo(skillbook.CoolTime, skillbook.PowerCost, skillbook.ActionWaste);
            }
        }

        /// <summary>
        /// Caches the scroll, hides the already label and shows the new-skill page. The right half
        /// shows a book built from the scroll's code at level 1 with the scroll's premium.
        /// </summary>
        public void SetSkillScrollItem(SkillItem skillItem)
        {
            cachedSkillItem = skillItem;
            if(skillScrollAreadyLabel != null)
            {
                skillScrollAreadyLabel.gameObject.SetActive(false);
            }
            // New Skill Page
            NewSkillPageGo.SetActive(true);
            UpdateSkillPageGo.SetActive(false);

            // SkillScrollInfo
            SetSubSkillScrollInfo(subNewSkillInfo[0], skillItem);

            // SkillBookInfo
            SkillBook skillbook = new SkillBook();
            skillbook.Load(skillItem.Code, 1, skillItem.Premium);
            SetSubSkillBookInfo(subNewSkillInfo[1], skillbook);
            skillbook = null;
        }

        /// <summary>
        /// Left half shows the character's current book; right half previews the book after
        /// learning the scroll.
        /// </summary>
        private void SetUpdateSkillBookItem(SkillBook curSkillbook, SkillItem skillItem)
        {
            cachedSkillItem = skillItem;
            NewSkillPageGo.SetActive(false);
            UpdateSkillPageGo.SetActive(true);

            // set current skillbook info
            SetSubSkillBookInfo(subUpdateSkillInfo[0], curSkillbook);

            // Total exp is the exp stacked through earlier levels plus current exp, raised by 75%.
            // With 400 stacked and 100 current, the sum is 500; adding (int)(500 * 0.75) = 375
            // gives 875.
            int nTotalExp = CorgiLogicHelper.GetAllStackedSkillBookExp(curSkillbook.Code, curSkillbook.Level);
            nTotalExp += curSkillbook.CurExp;

            // 기존에 보유한 스킬북을 최종 구매했을때 획득할 경험치는 일괄 75% 이다.
            nTotalExp += (int)((float)nTotalExp * 0.75f);

            // set result skillbook info , 중첩 스킬북 을 Use 스킬 등급으로 구매하는 경우
            if(curSkillbook.SkillGrade < skillItem.SkillGrade)
            {
                // On a higher grade, the preview is a sample book under the scroll's code, loaded
                // with the total exp, the current exp and the scroll's premium.
                SkillBook virtualSkillBook = new SkillBook();
                virtualSkillBook.LoadSampleExp(skillItem.Code, nTotalExp, curSkillbook.CurExp, skillItem.Premium);
                SetSubSkillBookInfo(subUpdateSkillInfo[1], virtualSkillBook);
                virtualSkillBook = null;
            }
            else if(curSkillbook.Premium < skillItem.Premium)
            { 
            // set result skillbook info , 중첩 스킬북을 프리미엄 스킬 북으로 구매하는 경우
                 SkillBook newSkillBook = new SkillBook();
                // On the same grade with a higher premium, the preview keeps the book's code and
                // level, takes the scroll's premium and carries current exp over, so the 75% total
                // is not used on this path. If neither condition holds, the right half is not
                // refreshed.
                newSkillBook.Load(curSkillbook.Code, curSkillbook.Level, skillItem.Premium);
                newSkillBook.CurExp = curSkillbook.CurExp;
                SetSubSkillBookInfo(subUpdateSkillInfo[1], newSkillBook);
                newSkillBook = null;
            }
        }
       
        /// <summary>
        /// Senders without a CharacterSelectSlot are ignored. The id is stored even when no
        /// character matches it, and the pages are then left unchanged.
        /// </summary>
        private void OnSelectCharacterSlot(GameObject sender)
        {
            if(sender == null)
            {
                return;
            }
            if(sender.GetComponent<CharacterSelectSlot>() != null)
            {
                CharacterSelectSlot slot = sender.GetComponent<CharacterSelectSlot>();
                selectedCharacterId = slot.characterId;

                CharacterItem charItem = Singleton<Player>.Instance.GetCharacter(selectedCharacterId);
                if(charItem != null)
                {
                    SetSelectCharacter(charItem);
                }
            }
        }

        /// <summary>
        /// CanEquip gates everything. A forced tutorial skips confirmation and sends the request
        /// directly. With an existing book, a scroll of no higher grade and equal premium, or a
        /// book with premium 1, shows the already-learned message. Any other case asks for an
        /// upgrade confirmation. Without a book, a first-learn confirmation is shown.
        /// </summary>
        public void OnSkillLernButton()
        {
            string characterId = this.selectedCharacterId;
            string skillItemId = this.cachedSkillItem.Id;

            CharacterItem charItem = Singleton<Player>.Instance.GetCharacter(characterId);

            if(!cachedSkillItem.CanEquip(charItem))
            {
                return;
            }
            if(Singleton<TutorialManager>.Instance.IsForceProgressing)
            {
                ConfirmSkillLearnHandler(DialogAnswerType.Yes);
                return;
            }
            SkillBook skill = charItem.FindSkillBookByBaseSkill(this.cachedSkillItem.BaseSkillCode);
            if(skill != null)
            {
                // Book grade 3 premium 0 with scroll grade 2 premium 0 takes this branch.
                if(cachedSkillItem.SkillGrade <= skill.SkillGrade && cachedSkillItem.Premium == skill.Premium)
                {
                    // 이미 보유한 스킬 입니다.
                    Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                    dlg.ShowDialog(GameDataString.GetString("DialogTextAreadyLernSkillScroll"));
                }
                else if(skill.Premium == 1)
                {
                    // Max 기술입니다.
                    Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                    dlg.ShowDialog(GameDataString.GetString("DialogTextAreadyLernSkillScroll"));
                }
                else
                {
                    Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                    if(dlg != null)
                    {
                        dlg.ShowDialog(GameDataString.GetString("ConfirmTextUpgradeSkillLern"), DialogType.YesNo, ConfirmSkillLearnHandler);
                        dlg.Title = GameDataString.GetString("ConfirmTitleSkillLern");
                    }
                }
            }
            else
            {
                Dialog dlg = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if(dlg != null)
                {
                    dlg.ShowDialog(GameDataString.GetString("ConfirmTextFirstSkillLern"), DialogType.YesNo, ConfirmSkillLearnHandler);
                    dlg.Title = GameDataString.GetString("ConfirmTitleSkillLern");
                }
            }
        }

        /// <summary>
        /// Only a Yes answer sends the request. The ids are read when the answer arrives, not when
        /// the button was pressed.
        /// </summary>
        private void ConfirmSkillLearnHandler(DialogAnswerType type)
        {
            if(type == DialogAnswerType.Yes)
            {
                string characterId = this.selectedCharacterId; 
                string skillItemId = this.cachedSkillItem.Id;
                Singleton<CorgiClient>.Instance.Request(new SkillLearn(characterId,skillItemId, OnSkillLernCallback));
            }
        }

        /// <summary>
        /// A failed request leaves the panel visible. The coroutine is started by name, so its
        /// method name and this string must match.
        /// </summary>
        private void OnSkillLernCallback(CorgiRequest req)
        {
            if (!req.IsOk)
            {
                return;
            }
            this.HideSkillLearnPanel = true;
            StartCoroutine( "ShowEffectSkillLern", req );
        }

        /// <summary>
        /// Plays the learn effect for 4.2 seconds, then hides the result panel again. If the skill
        /// book dialog is active, its install effect runs on this component and is given 2 seconds.
        /// The result tooltip opens next, with its OK leading to the skill book dialog. Unlike the
        /// grade-up dialog, this coroutine does not close the dialog.
        /// </summary>
        private IEnumerator ShowEffectSkillLern( CorgiRequest req )
        {
            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(true);
            MonoSingleton<SoundManager>.instance.PlaySound(SoundType.UI, "sound_ui_skill_gradeup" , false , 0.0f);

            SkillLearn skillLern = req as SkillLearn;
            SkillBook resultSkillbook = skillLern.Skillbook;
            // Stored so OnShowResultSkillbookPreview can show the learned book while the effect
            // plays.
            cachedResultSkillBook = resultSkillbook;

            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_LEARN_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);
            GameObject effectGO = null;
            if(resStack != null)
            {
                // ## set order
                while(!resStack.IsDone)
                {
                    yield return 0;
                }
                effectGO = resStack.Alloc();
                yield return new WaitForSeconds(4.2f);
            }

            // Hides the result panel that OnShowResultSkillbookPreview may have shown during the
            // effect.
            HideResultPanel = true;

            if(effectGO != null)
            {
                effectGO.SetActive(false);
            }

            SkillBookDialog skillbookDialog = Singleton<GamePhaseManager>.Instance.GetSkillbookDialog();
            if (skillbookDialog != null && skillbookDialog.gameObject.activeInHierarchy)
            {
                StartCoroutine(skillbookDialog.CrtShowSkillInstallEffect(resultSkillbook));

                yield return new WaitForSeconds(2.0f);
            }

            if(resultSkillbook != null)
            {
                ItemTooltipDialog tooltip = Singleton<GamePhaseManager>.Instance.GetItemTooltip();
                tooltip.Active = true;
                tooltip.Clear();
                tooltip.SetTooltip(resultSkillbook);
                // OK on the tooltip opens the skill book dialog for the selected character.
                tooltip.onClickOk = OnClickToSkillbookButton;
                tooltip.Open();
            }

            // The effect object goes back to the pool only after the tooltip opens; with no stack
            // there is nothing to release.
            if( resStack != null) { resStack.Release( effectGO ); }
            Singleton<GamePhaseManager>.Instance.GetGNB().ShowEffectCover(false);
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishAchievement();
            Singleton<GamePhaseManager>.Instance.CheckAndShowAccomplishFeats();
        }

        /// <summary>
        /// Does nothing when selectedCharacterId does not resolve to a character.
        /// </summary>
        private void OnClickToSkillbookButton()
        {
            CharacterItem charItem = Singleton<Player>.Instance.GetCharacter(selectedCharacterId);
            if(charItem == null)
            {
                return;
            }
            SkillBookDialog skillbookDialog = Singleton<GamePhaseManager>.Instance.GetSkillbookDialog();
            if(skillbookDialog != null)
            {
                skillbookDialog.Active = true;
                skillbookDialog.SetCharacterSkillBook(charItem);
                skillbookDialog.Open();
            }
            return;
        }

        /// <summary>
        /// Shows the result panel with the cached result book and moves the slot's parent object
        /// onto EffectLayer when it is not already there.
        /// </summary>
        private void OnShowResultSkillbookPreview(string param)
        {
            if(resultSkillbookSlot != null)
            {
                this.HideResultPanel = false;
                resultSkillbookSlot.SetItem(cachedResultSkillBook);

                Transform resultParent = resultSkillbookSlot.transform.parent;
                if(resultParent.gameObject.layer != (int)CorgiLayer.EffectLayer)
                {
                    CorgiArtTools.SetLayer(resultParent.gameObject, CorgiLayer.EffectLayer);
                }
            }
             return;
        }

        // 스킬 획득 표시 Fx 종료시 호출되는 Callback
        private void OnFinishedResultFx(float time)
        {
        }
    }
}
