/*
 * Shows a character's skill books as clones of a template slot in a scrolling grid, next to a
 * fixed set of equipped slots, and lets the player swap an equipped skill for a chosen book.
 * SetCharacterSkillBook caches the character and restarts CrtUpdateSkillBookInventory, which waits
 * for the dialog to be fully visible and then rebuilds every slot. ActiveSelectGuide stores a
 * pending book and enters a select mode. The next click on an equipped slot sends a
 * CharacterSkillbook request, and its callback refreshes the view and plays the equip effects.
 * Open subscribes to the character scene's events once, and Close clears new flags and destroys
 * the grid clones.
 */
using Corgi.GameLogic;
using Corgi.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Corgi.UI
{
    public class SkillBookDialog : DialogBase
    {
        /// <summary>
        /// Weights for the sort key built in GetSortCompareValue. Each property keeps its own
        /// decimal band only while the values under it stay small: level below 100, grade, type and
        /// school below 10. Larger values spill into the band above.
        /// </summary>
        enum SortOrderSkillProp
        {
            New = 10000000,
            School = 1000000,
            Type = 100000,
            Grade = 10000,
            Level = 100,
        }

        public UIScrollView slotScrollView = null;
        public UIGrid grid = null;
        public SkillBookSlot baseSlot = null;
        public SkillEquipGuide skillEquipGuide = null;
        [SerializeField]
        private GameObject wholeBackCover = null;
        [SerializeField]
        private UIButton skillLearnButton = null;
    
        /// <summary>
        /// Character whose books are shown. It is needed by the tooltip, the equip request and the
        /// learn button.
        /// </summary>
        private CharacterItem cachedCharacterItem = null;
        /// <summary>
        /// When set, this slot is selected once after the equipped slots are refilled, then
        /// cleared.
        /// </summary>
        private SkillBookSlot reservedSelectSlot = null;
        private SkillBook cachedSkillBook = null;
        /// <summary>
        /// Fixed equipped slots, filled in list order, so slot i shows
        /// characterItem.GetSkillBook(i).
        /// </summary>
        public List<SkillBookSlot> equipedSkillBookSlots = new List<SkillBookSlot>();
        /// <summary>
        /// Grid clones of baseSlot owned by this dialog. They are destroyed on Close and before
        /// every rebuild.
        /// </summary>
        private List<SkillBookSlot> skillbookSlotList = new List<SkillBookSlot>();
        /// <summary>
        /// True between ActiveSelectGuide and the next slot click. It decides whether an
        /// equipped-slot click swaps a skill or opens a tooltip.
        /// </summary>
        private bool isActiveSelectGuide = false;
        private bool initCallback = false;

        /// <summary>
        /// False for the plain SkillBookDialog widget type and true for any other type. It is
        /// handed to the short tooltip, and Open uses the same split to show the back cover and
        /// disable the learn button.
        /// </summary>
        public bool AllowOnlyEquip
        {
            get { return (CorgiWidgetType == UIWidgetType.SkillBookDialog) ? false : true; }
        }

        /// <summary>
        /// The getter casts the GameObject's layer. The setter passes true as the third argument to
        /// CorgiArtTools.SetLayer.
        /// </summary>
        public CorgiLayer Layer
        {
            get { return (CorgiLayer)gameObject.layer; }
            set { CorgiArtTools.SetLayer(gameObject, (int)value, true); }
        }

        private void OnDestroy()
        {
            cachedCharacterItem = null;
            cachedSkillBook = null;
        }

        /// <summary>
        /// Lower keys sort first. New books subtract 10,000,000 and come first, a lower school
        /// comes next, then higher type, grade and level. Example: a new book with school 1, type
        /// 2, grade 3 and level 5 gives -10,000,000 + 1,000,000 - 200,000 - 30,000 - 500 =
        /// -9,230,500.
        /// </summary>
        private static int GetSortCompareValue(SkillBook skillbook)
        {
            int value = 0;

            if (skillbook.IsNew)
                value -= (int)SortOrderSkillProp.New;
            value += (int)SortOrderSkillProp.School * (int)skillbook.School;
            value -= (int)SortOrderSkillProp.Type * (int)skillbook.SkillType;
            value -= (int)SortOrderSkillProp.Grade * skillbook.SkillGrade;
            value -= (int)SortOrderSkillProp.Level * skillbook.Level;

            return value;
        }

        /// <summary>
        /// Returns only the sign of the key difference, so equal keys give 0. List.Sort is not
        /// stable, so books with equal keys can end up in any order.
        /// </summary>
        private static int CompareSkillBook(SkillBook a, SkillBook b)
        {
            int valueA = 0, valueB = 0;

            valueA += GetSortCompareValue(a);
            valueB += GetSortCompareValue(b);

            if (valueA > valueB) return 1;
            if (valueA < valueB) return -1;
            return 0;
        }

        /// <summary>
        /// The widget type is set before base.Awake so the base class already sees it. The template
        /// slot and the guide start hidden.
        /// </summary>
        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.SkillBookDialog;
            _useOpenCloseAnimation = false;

            base.Awake();

            if (null != baseSlot)
            {
                baseSlot.gameObject.SetActive(false);
            }

            if (null != skillEquipGuide)
            {
                skillEquipGuide.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Subscribes only once. If no CharacterSceneManager exists yet, the flag stays false, so
        /// the next Open tries again.
        /// </summary>
        private void InitCallback()
        {
            if (initCallback == true)
            {
                return;
            }

            var characterSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager<CharacterSceneManager>();

            if (null != characterSceneManager)
            {
                characterSceneManager.onUpdateCharacterInfo += SetCharacterSkillBook;
                characterSceneManager.onSelectCharacterScroll += OnSelectCharacterSlot;
                initCallback = true;
            }
        }

        public override void Open()
        {
            base.Open();
            InitCallback();

            // In SkillBookDialog mode the character model set is told the book is open. Any other
            // mode shows the back cover and disables the learn button instead.
            if (CorgiWidgetType == UIWidgetType.SkillBookDialog)
            {
                var modelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();

                if (null != modelSet)
                {
                    modelSet.IsCharacterSkillBookOpen = true;
                }
            }
            else
            {
                if (null != wholeBackCover)
                {
                    wholeBackCover.SetActive(true);
                }

                if (null != skillLearnButton)
                {
                    skillLearnButton.isEnabled = false;
                }
            }
        }

        /// <summary>
        /// Clearing IsNew here means those books lose the -10,000,000 sort bonus on the next
        /// rebuild. The model set flag is cleared whichever widget type is active.
        /// </summary>
        public override void Close()
        {
            if (cachedCharacterItem != null)
            {
                var skillBooks = cachedCharacterItem.SkillBooks.SkillBookList;
                foreach (var skill in skillBooks)
                {
                    if (skill.IsNew)
                    {
                        skill.IsNew = false;
                    }
                }
            }

            isActiveSelectGuide = false;

            if (null != skillEquipGuide)
            {
                skillEquipGuide.gameObject.SetActive(false);
            }

            foreach (var item in skillbookSlotList)
            {
                grid.RemoveChild(item.transform);
                DestroyImmediate(item.gameObject);
            }
            skillbookSlotList.Clear();
         
            var modelSet = Singleton<GamePhaseManager>.Instance.GetCharacterModelSet();
            if (null != modelSet)
            {
                modelSet.IsCharacterSkillBookOpen = false;
            }
           
            base.Close();
        }

        /// <summary>
        /// Dropping cachedSkillBook here means any later equip callback must copy the book first.
        /// </summary>
        private void ResetSelectGuide()
        {
            if (null != skillEquipGuide)
            {
                skillEquipGuide.gameObject.SetActive(false);
            }

            isActiveSelectGuide = false;
            cachedSkillBook = null;
        }

        /// <summary>
        /// The guide is shown only outside a forced tutorial step. The mode flag and pending book
        /// are still set, so a tutorial-driven click on an equipped slot still performs the swap.
        /// </summary>
        public void ActiveSelectGuide(SkillBook skillbook)
        {
            if (null != skillEquipGuide && false == TutorialManager.Instance.IsForceProgressing)
            {
                skillEquipGuide.gameObject.SetActive(true);
                skillEquipGuide.Set(cachedCharacterItem);
            }

            isActiveSelectGuide = true;
            cachedSkillBook = skillbook;
        }

        public void OnClickSkillEquipGuideCoverButton()
        {
            if (TutorialManager.Instance.IsForceProgressing == false)
            {
                ResetSelectGuide();
            }
        }

        /// <summary>
        /// Waits for the resource stack to finish loading, then allocates the effect and plays the
        /// sound. Toggling the effect inactive and then active makes Unity call OnEnable again. The
        /// effect is placed on the grid slot whose book has the same Code, and only when that slot
        /// is active in the hierarchy. After 3.3 seconds the instance goes back to the stack. If
        /// the stack is null or Alloc gives nothing, no sound plays.
        /// </summary>
        public IEnumerator CrtShowSkillInstallEffect(SkillBook skillbook)
        {
            IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SKILL_INSTALLATION_EFFECT_PATH, ResourcePool.eLoadType.E_SYNC_LOAD);

            if (null == resStack)
            {
                yield break;
            }

            while (resStack.IsDone == false)
            {
                yield return 0;
            }
            
            GameObject effectGO = (GameObject)resStack.Alloc();

            if (null != effectGO)
            {
                SoundManager.instance.PlaySound(SoundType.UI, "sound_ui_skill_record", false, 0f);
                CorgiArtTools.SetLayer(effectGO, CorgiLayer.EffectLayer, true);
                effectGO.SetActive(false);
                effectGO.SetActive(true);

                // 설치된 슬롯(자기 스킬이 설치된 슬롯)을 찾는다.
                SkillBookSlot installedSlot = null;
                foreach (var slot in skillbookSlotList)
                {
                    if (slot != null && skillbook != null)
                    {
                        SkillBook slotSkillBook = slot.SkillBook;
                        if (slotSkillBook != null && slotSkillBook.Code == skillbook.Code)
                        {
                            installedSlot = slot;
                            break;
                        }
                    }
                }

                if (null != installedSlot && installedSlot.gameObject.activeInHierarchy)
                {
                    Debug.LogWarning("installedSlot : " + installedSlot);

                    effectGO.transform.position = installedSlot.transform.position;
                    effectGO.transform.localScale = Vector3.one * 0.4f;
                }

                // 이 이펙트는 표현이 다 끝나면 숨김처리 하자
                yield return new WaitForSeconds(3.3f);

                resStack.Release(effectGO);
            }
        }

        /// <summary>
        /// Only the first equipped slot with a matching Code animates. It scales from 1.3 down to
        /// 1, and the tween component is destroyed after 0.1 + 0.5 = 0.6 seconds.
        /// </summary>
        public void ShowEquipFx(SkillBook skillbook)
        {
            if (skillbook == null)
            {
                return;
            }

            foreach (var slot in equipedSkillBookSlots)
            {
                if (slot.SkillBook != null && slot.SkillBook.Code == skillbook.Code)
                {
                    // 설치된 스킬에 scroll down 애니메이션
                    var skillScale = slot.gameObject.AddComponent<TweenScale>();
            
                    skillScale.from = new Vector3(1.3f, 1.3f, 1.3f);
                    skillScale.to = new Vector3(1, 1, 1);
                    skillScale.delay = 0.1f;
                    skillScale.duration = 0.5f;
                    skillScale.enabled = true;
                    Destroy(skillScale, skillScale.delay + skillScale.duration);

                    slot.ShowEquipEffect(CorgiLayer.EffectLayer);
                    break;
                }
            }
        }
         
        /// <summary>
        /// Does nothing while the player has no Id or when no character in CharList has this code.
        /// </summary>
        public void SetCharacterSkillBook(int characterCode)
        {
            if (Singleton<Player>.Instance.Id == null)
                return;

            foreach (var characterItem in Singleton<Player>.Instance.CharList)
            {
                if (characterItem != null)
                {
                    if (characterItem.Code == characterCode)
                    {
                        SetCharacterSkillBook(characterItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The cache and guide reset happen even while the dialog is inactive, but the rebuild
        /// starts only when active. Starting by name lets StopCoroutine cancel an earlier rebuild,
        /// so only one runs at a time.
        /// </summary>
        public void SetCharacterSkillBook(CharacterItem characterItem)
        {
            if (null == characterItem)
            {
                return;
            }

            cachedCharacterItem = characterItem;
            ResetSelectGuide();

            if (gameObject.activeInHierarchy)
            {
                StopCoroutine("CrtUpdateSkillBookInventory");
                StartCoroutine("CrtUpdateSkillBookInventory", characterItem);
            }
        }

        /// <summary>
        /// Polling Alpha holds the rebuild until the dialog is fully faded in.
        /// </summary>
        private IEnumerator CrtUpdateSkillBookInventory(CharacterItem characterItem)
        {
            while(Alpha < 1f)
            {
                yield return 0;
            }

            foreach (var slot in skillbookSlotList)
            {
                grid.RemoveChild(slot.transform);
                DestroyImmediate(slot.gameObject);
            }

            skillbookSlotList.Clear();

            int slotIndex = 0;

            foreach (var skillslot in equipedSkillBookSlots)
            {
                skillslot.SetOwner(gameObject);
                skillslot.onClickSlot = OnSelectEquipedSkillBook;
                skillslot.SetItem(characterItem.GetSkillBook(slotIndex));
                ++slotIndex;
            }

            if (null != reservedSelectSlot)
            {
                OnSelectEquipedSkillBook(reservedSelectSlot);
                reservedSelectSlot = null;
            }

            var charSkillBooks = characterItem.SkillBooks.SkillBookList;
            // Sorts the character's own list in place, so the new order stays on the character
            // data.
            charSkillBooks.Sort(CompareSkillBook);

            foreach (var skillbook in charSkillBooks)
            {
                // Null and blank books get no grid slot.
                if (skillbook == null || skillbook.IsBlank)
                    continue;

                var slotGo = (GameObject)GameObject.Instantiate(baseSlot.gameObject);

                slotGo.transform.parent = grid.transform;
                slotGo.transform.localPosition = Vector3.zero;
                slotGo.transform.localScale = Vector3.one;
                slotGo.SetActive(true);
                
                var skillbookSlot = slotGo.GetComponent<SkillBookSlot>();
                skillbookSlot.SetOwner(gameObject);
                skillbookSlot.onClickSlot = OnClickSkillBookSlot;
                skillbookSlot.SetItem(skillbook);
                skillbookSlotList.Add(skillbookSlot);

                // The grid is repositioned after each added clone, and the scroll view is reset
                // once after the loop.
                grid.Reposition();
            }
            
            slotScrollView.ResetPosition();
            yield return 0;
        }      

        /// <summary>
        /// Returns the first selected equipped slot's book, or null when none is selected.
        /// </summary>
        public SkillBook GetSelectedEquipedSkillBook()
        {
            foreach(var slot in equipedSkillBookSlots)
            {
                if(slot.IsSelected)
                {
                    return slot.SkillBook;
                }
            }
            return null;
        }

        public CharacterItem GetSelectCharacterItem()
        {
            return cachedCharacterItem;
        }

        /// <summary>
        /// Ignores null or empty slots. Otherwise it deselects every equipped slot before selecting
        /// this one.
        /// </summary>
        private void SelectEquipedSkillBook(SkillBookSlot slot)
        {
            if(slot == null)
                return;

            if(slot.SkillBook == null)
                return;

            foreach(var tslot in equipedSkillBookSlots)
            {
                tslot.IsSelected = false;
            }

            slot.IsSelected = true;
        }

        /// <summary>
        /// In select mode, this builds the character's full skill id list in order, with the
        /// clicked slot's id replaced by the pending book's id. For example, skills [A,B,C] with B
        /// clicked and D pending give [A,D,C]. Null skills are left out. The mode flag is cleared
        /// before the request, so a further click opens a tooltip instead.
        /// </summary>
        private void OnSelectEquipedSkillBook(SkillBookSlot slot)
        {
            if (slot == null)
                return;

            if (slot.SkillBook == null)
                return;

            if (isActiveSelectGuide == true)
            {
                isActiveSelectGuide = false;

                CharacterItem selectedCharacter = GetSelectCharacterItem();
                if(slot.SkillBook == null)
                {
                    return;
                }
                
                SkillBook selectedSkillbook = slot.SkillBook;
                
                List<string> skillList = new List<string>();
                foreach (var skill in selectedCharacter.Skills)
                {
                    if (skill == null)
                        continue;

                    if (skill.Id == selectedSkillbook.Id)
                    {
                        skillList.Add(cachedSkillBook.Id);
                    }
                    else
                    {
                        skillList.Add(skill.Id);
                    }
                }

                CorgiClient.Instance.Request(new CharacterSkillbook(selectedCharacter.Id, skillList.ToArray(), OnSkillEquipCallback));
            }
            else
            {
                var shortToolTip = Singleton<GamePhaseManager>.Instance.GetShortTooltip();
                if (null != shortToolTip)
                {
                    shortToolTip.Open(slot.SkillBook, AllowOnlyEquip, cachedCharacterItem);
                }
            }
        }

        /// <summary>
        /// The pending book is copied first because SetCharacterSkillBook calls ResetSelectGuide,
        /// which nulls cachedSkillBook. The request object is not inspected.
        /// </summary>
        private void OnSkillEquipCallback(CorgiRequest req)
        {
            CharacterItem selectedCharacter = GetSelectCharacterItem();
            SkillBook equippedSkillBook = cachedSkillBook;
            SetCharacterSkillBook(selectedCharacter);
            ShowEquipFx(equippedSkillBook);

            if (null != skillEquipGuide)
            {
                skillEquipGuide.gameObject.SetActive(false);
            }

            SoundHelper.PlayUISound("sound_ui_skill_equip", 1.1f);
        }

        /// <summary>
        /// While select mode is active, a grid click only cancels it, and not during a forced
        /// tutorial. Blank books open no tooltip.
        /// </summary>
        private void OnClickSkillBookSlot(SkillBookSlot slot)
        {
            if (isActiveSelectGuide == true)
            {
                if (false == TutorialManager.Instance.IsForceProgressing)
                {
                    ResetSelectGuide();
                }

                return;
            }

            if (cachedCharacterItem == null)
            {
                return;
            }

            if (slot == null)
                return;

            var shortToolTip = Singleton<GamePhaseManager>.Instance.GetShortTooltip();
            if (null != shortToolTip && slot.SkillBook != null && !slot.SkillBook.IsBlank)
            {
                shortToolTip.Open(slot.SkillBook, AllowOnlyEquip, cachedCharacterItem);
            }
        }

        /// <summary>
        /// Character changes are ignored while the dialog is closed. The next SetCharacterSkillBook
        /// call brings it up to date.
        /// </summary>
        private void OnSelectCharacterSlot(GameObject sender)
        {
            if (IsOpen == false)
            {
                return;
            }

            SetCharacterSkillBook(CharacterSceneManager.SelectedCharacter);
        }

        /// <summary>
        /// Needs a cached character, which is passed to the scroll select dialog before it opens.
        /// </summary>
        public void OnClickSkillLernButton()
        {
            if (null == cachedCharacterItem)
            {
                return;
            }

            var skillScrollDlg = Singleton<GamePhaseManager>.Instance.GetSkillScrollSelectDialog();

            if (null != skillScrollDlg)
            {
                skillScrollDlg.Active = true; // 혹시 Close 가 호출되지 않는 상황에 대비하여 강제 활성화!
                skillScrollDlg.SetCharacterInfo(cachedCharacterItem);
                skillScrollDlg.Open();
            }
        }

        /// <summary>
        /// Opens the almanac whether or not a character is cached.
        /// </summary>
        public void OnClickSkillCollectionButton()
        {
            var almanacDlg = Singleton<GamePhaseManager>.Instance.GetSkillAlmanacDialog();
            if (null == almanacDlg)
            {
                return;
            }
            almanacDlg.Open();
        }
    }
}
