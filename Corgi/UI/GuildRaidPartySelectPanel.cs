/*
 * Builds the guild raid party for one raid and sends the join request. ShowCharacterList caches
 * the dungeon code and raid id, then opens party slots from the raid's personnel numbers. It then
 * rebuilds the scrolling hero list, with idle characters sorted ahead of the others. The list
 * creates at most maxSlot pooled slot objects through coroutines, and the UIWrapContent recycles
 * them to show the remaining characters. Party slots 0-3 hold main members and slots 4-7 hold
 * subs. The start button needs all four main slots linked; GuildRaidManager's join callback then
 * moves the game into combat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using JetBrains.Annotations;
using UnityEngine;

namespace Corgi.UI
{
    public class GuildRaidPartySelectPanel : DialogBase
    {
        /// <summary>
        /// Number of physical slot objects created for the hero list; characters beyond this count
        /// are shown by recycling those slots through the wrap content.
        /// </summary>
        private int maxSlot = 6;

        public RaidPartySlot[] raidPartySlotList;
        public UILabel guildRaidInfoText;

        public UIScrollView scrollView;
        public UIWrapContent _wrapContent;

        private int curSlotIndex;

        private string _cachedRaidId;
        private long _cashedCodeDungeon = 0;
        /// <summary>
        /// Count of characters passed to AddSlotItem since the last LoadMyHeroList. It is both the
        /// wrap range bound and the limit on which realIndex values get filled.
        /// </summary>
        private int _addedCharacterNum;

        /// <summary>
        /// Copied from the raid info in SetRaidPersonnel and handed to every slot's CheckDungeonCS.
        /// </summary>
        private int requireCS;

        private List<CharacterItem> sortedCharList = new List<CharacterItem>();
        private List<SlotItemSubCharacter> slotMyHeroList = new List<SlotItemSubCharacter>();

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.GuildRaidPartyPopup;

            if (_wrapContent != null)
            {
                // The wrap content calls this whenever it moves a recycled slot to a new
                // realIndex.
                _wrapContent.onInitializeItem = OnWrapContentInitializeItem;
            }

            base.Awake();

            Singleton<GuildRaidManager>.Instance.AddListener(this);
        }

        protected void OnDestroy()
        {
            Singleton<GuildRaidManager>.Instance.RemoveListener(this);
        }

        /// <summary>
        /// SetWrapMinMax gives the wrap a negative minIndex and a maxIndex of 0, so realIndex runs
        /// 0, -1, -2 and so on. Math.Abs turns it into a position in sortedCharList. A position at
        /// or beyond _addedCharacterNum leaves the slot as it is. A character already linked in an
        /// open party slot has its slot disabled.
        /// </summary>
        private void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            SlotItemSubCharacter slot = go.GetComponent<SlotItemSubCharacter>();
            int index = Math.Abs(realIndex);
            if (_addedCharacterNum <= index)
            {
                return;
            }
            CharacterItem character = sortedCharList[index];
            slot.gameObject.SetActive(true);
            slot.SetCharacterInfo(character);
            slot.CheckDungeonCS(requireCS);
            slot.IsGuildRaid = true;
            slot.Layer = CorgiLayer.UILayer;

            if (IsPartyMember(character.Id))
            {
                slot.DisableSlot();
            }
        }

        /// <summary>
        /// The counter rises before the maxSlot check, so it counts every character, including
        /// those given no physical slot. For example, with maxSlot 6 the seventh call takes the
        /// else branch: it widens the range to -6..0 and rewraps, and a recycled slot then shows
        /// the seventh character.
        /// </summary>
        private IEnumerator AddSlotItem(CharacterItem cahracter)
        {
            _addedCharacterNum++;
            if (slotMyHeroList.Count < maxSlot)
            {
                // Create characterslot. 
                IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SLOTITEM_PARTYCHARACTER, ResourcePool.eLoadType.E_SYNC_LOAD);
                if (resStack == null)
                {
                    yield break;
                }

                // Wait until it is loaded
                while (!resStack.IsDone)
                {
                    // Polls once per frame until the pooled prefab reports it is loaded.
                    yield return 0;
                }

                GameObject slotGo = resStack.Alloc();
                // The running count becomes the object name. At most six slots are created, so
                // every name is a single digit and SortAlphabetically keeps creation order.
                slotGo.name = _addedCharacterNum.ToString();
                slotGo.transform.parent = _wrapContent.transform;
                slotGo.transform.localPosition = Vector3.zero;
                slotGo.transform.localScale = Vector3.one;
                slotGo.SetActive(true);

                SlotItemSubCharacter slotCharacter = slotGo.GetComponent<SlotItemSubCharacter>();
                slotCharacter.guildRaidOwner = this;
                slotCharacter.SetCharacterInfo(cahracter);
                slotCharacter.CheckDungeonCS(requireCS);
                slotCharacter.IsGuildRaid = true;
                slotCharacter.Layer = CorgiLayer.UILayer;

                if (slotCharacter.detailButton != null)
                {
                    CorgiExtensions.SetTutorialTag(slotCharacter.detailButton.gameObject, CorgiTutorialTag.WORLDMAP_PARTY_LIST_DETAIL_BUTTON_PREFIX, _addedCharacterNum);
                }

                slotMyHeroList.Add(slotCharacter);
                // For example, the third character gives SetWrapMinMax(2, 0), which makes the
                // range -2..0.
                SetWrapMinMax(_addedCharacterNum - 1, 0);
                _wrapContent.SortAlphabetically();
            }
            else
            {
                SetWrapMinMax(_addedCharacterNum - 1, 0);
                _wrapContent.WrapContent();
            }

            // Invoke looks the method up by its name string, so renaming ScrollviewReposition
            // silently stops this call.
            Invoke("ScrollviewReposition", 0f);
        }

        public void ScrollviewReposition()
        {
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Sets the wrap range to -min..max, except that min 0 becomes -1. With one character the
        /// range is -1..0, and realIndex -1 is skipped in OnWrapContentInitializeItem because 1 is
        /// not below _addedCharacterNum.
        /// </summary>
        private void SetWrapMinMax(int min, int max)
        {
            _wrapContent.maxIndex = max;
            _wrapContent.minIndex = min;
            _wrapContent.minIndex *= -1;
            if (min == 0)
            {
                _wrapContent.minIndex = -1;
            }
        }

        /// <summary>
        /// A character counts only when its slot is both open and linked; blocked or empty slots
        /// never match.
        /// </summary>
        public bool IsPartyMember(string characterId)
        {
            foreach (RaidPartySlot slot in raidPartySlotList)
            {
                if (!slot.isOpen)
                    continue;

                if (!slot.isLinked)
                    continue;

                if (slot.GetCharacterID() == characterId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// SetRaidPersonnel must run before LoadMyHeroList, because the slot coroutines read
        /// requireCS and IsPartyMember reads the slot states it sets.
        /// </summary>
        public void ShowCharacterList(SpecGuildRaidDungeon dungeon, GuildRaidInfo raidInfo)
        {
            _cashedCodeDungeon = dungeon.code;
            _cachedRaidId = raidInfo.guildRaidId;
            SetRaidPersonnel(raidInfo);
            LoadMyHeroList(Singleton<Player>.Instance.CharList);
        }

        /// <summary>
        /// Blocks every slot, then opens each index below reqMainPersonnel or below reqSubPersonnel
        /// + 4. For example, reqMainPersonnel 4 and reqSubPersonnel 2 open slots 0-5 and leave 6-7
        /// blocked. With reqMainPersonnel 3 the second test still opens slot 3.
        /// </summary>
        private void SetRaidPersonnel(GuildRaidInfo raidInfo)
        {
            foreach (RaidPartySlot slot in raidPartySlotList)
            {
                slot.SetSlotBlock();
            }
            for (int i = 0; i < raidPartySlotList.Length; i++)
            {
                if (i < raidInfo.reqMainPersonnel)
                {
                    raidPartySlotList[i].SetSlotOpen();
                }
                else if (i < raidInfo.reqSubPersonnel + 4)
                {
                    raidPartySlotList[i].SetSlotOpen();
                }
            }

            string personnel = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildRaidInfoText");
            personnel = CorgiString.Format(personnel, raidInfo.reqSubPersonnel);
            if (guildRaidInfoText != null)
            {
                guildRaidInfoText.text = personnel;
            }

            requireCS = raidInfo.reqCS;
        }

        /// <summary>
        /// Ranks by 1000 × Level + 100 × CharacterScore, highest first. For example, level 10 with
        /// score 5 (10500) comes after level 9 with score 20 (11000).
        /// </summary>
        private static int CompareCharacter(CharacterItem a, CharacterItem b)
        {
            int aSum = 0;
            int bSum = 0;

            aSum += 1000 * a.Level;
            bSum += 1000 * b.Level;
            aSum += 100 * a.CharacterScore;
            bSum += 100 * b.CharacterScore;

            if (aSum > bSum)
            {
                return -1;
            }
            if (aSum < bSum)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Waits one frame, then starts a separate AddSlotItem coroutine for each character. These
        /// run side by side, each waiting on its own resource load.
        /// </summary>
        private IEnumerator CrtSetCharacterList()
        {
            yield return 0;

            for (int i = 0; i < sortedCharList.Count; i++)
            {
                if (sortedCharList[i] == null)
                    continue;

                StartCoroutine(AddSlotItem(sortedCharList[i]));
            }
            Invoke("ScrollviewReposition", 0f);
        }

        /// <summary>
        /// Destroys the old slot objects and resets the counter before rebuilding. Unity's
        /// StopCoroutine with a string only stops coroutines started with the same string overload,
        /// which is why the restart also uses the method name.
        /// </summary>
        public void LoadMyHeroList(List<CharacterItem> characterList)
        {
            sortedCharList = SortCharacterListByDungeonStamina(characterList);

            curSlotIndex = 0;
            _addedCharacterNum = 0;
            foreach (SlotItemSubCharacter slotItemMyHero in slotMyHeroList)
            {
                Destroy(slotItemMyHero.gameObject);
            }
            slotMyHeroList.Clear();
            StopCoroutine("CrtSetCharacterList");
            StartCoroutine("CrtSetCharacterList");
        }

        /// <summary>
        /// Works on a copy of the input and drops null entries. Every required value is 0, so a
        /// character with non-negative Level, CharacterScore and MaxStamina joins the first group
        /// exactly when ExploreId is null. Each group is sorted by CompareCharacter, and the first
        /// group is placed ahead of the second.
        /// </summary>
        private List<CharacterItem> SortCharacterListByDungeonStamina(List<CharacterItem> characterList)
        {
            int requiredCharacterLevel = 0;
            int requiredCharacterScore = 0;
            int requiredCharacterStamina = 0;

            long dungeonCodeToEnter = Singleton<GamePhaseManager>.Instance.ActiveDungeonCode;

            List<CharacterItem> charList = new List<CharacterItem>(characterList);
            List<CharacterItem> enoughStaminaCharList = new List<CharacterItem>();
            List<CharacterItem> lackStaminaCharList = new List<CharacterItem>();

            foreach (CharacterItem c in charList)
            {
                if (c == null)
                    continue;

                int preCheckLevel = requiredCharacterLevel - c.Level;
                int preCheckScore = requiredCharacterScore - c.CharacterScore;
                int preCheckStamina = requiredCharacterStamina - c.MaxStamina;

                if (c.ExploreId == null && preCheckLevel <= 0 && preCheckScore <= 0 && preCheckStamina <= 0)
                {
                    enoughStaminaCharList.Add(c);
                }
                else
                {
                    lackStaminaCharList.Add(c);
                }
            }

            enoughStaminaCharList.Sort(CompareCharacter);
            lackStaminaCharList.Sort(CompareCharacter);

            charList.Clear();
            charList.AddRange(enoughStaminaCharList);
            charList.AddRange(lackStaminaCharList);

            return charList;
        }

        /// <summary>
        /// Fills the first open, unlinked slot in array order, so main slots fill before subs.
        /// Returns false when no such slot exists.
        /// </summary>
        public bool AddPartyMember(SlotItemSubCharacter slotCharacter)
        {
            for (int i = 0; i < raidPartySlotList.Length; i++)
            {
                if (raidPartySlotList[i].isLinked == false
                    && raidPartySlotList[i].isOpen)
                {
                    raidPartySlotList[i].SetCharacterInfo(slotCharacter.CachedCharacter);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches by Id against the physical list slots only and reactivates each slot that shows
        /// the character.
        /// </summary>
        public virtual void DropCharacter(CharacterItem characterItem)
        {
            for (int i = 0; i < slotMyHeroList.Count; i++)
            {
                var node = slotMyHeroList[i];
                if (node != null && node.CachedCharacter.Id == characterItem.Id)
                {
                    node.ActiveSlot();
                }
            }
        }

        // 레이드 시작 버튼
        public void OnClickRaidStartButton()
        {
            // All four main slots must be linked before anything is sent.
            if (!CheckMainNumber())
            {
                string errorMsg = Singleton<CorgiStaticStringData>.Instance.GetString(LangStringType.guildSystem, "guildRaidMaxMemberError");
                Singleton<GamePhaseManager>.Instance.GetDialogUI().ShowDialog(errorMsg, DialogType.OKOnly, null, true, 0f);
                return;
            }

            // GetMainPartyMemberList builds a new list on each call, so these two calls get
            // separate but equal lists.
            Singleton<DungeonManager>.Instance.OpenGuildRaid(GetMainPartyMemberList());
            Singleton<GuildRaidManager>.Instance.RequestGuildRaidJoin(_cachedRaidId, GetMainPartyMemberList(), GetSubPartyMemberList(), OnCallbackGuildRaidJoin);
        }

        private bool CheckMainNumber()
        {
            bool isEnough = true;
            // Checks indexes 0-3 whether or not those slots are open.
            for (int i = 0; i < 4; i++)
            {
                if (!raidPartySlotList[i].isLinked)
                {
                    isEnough = false;
                }
            }

            return isEnough;
        }

        [NotNull]
        public List<string> GetMainPartyMemberList()
        {
            var partyMemberList = new List<string>();

            for (int i = 0; i < 4; i++)
            {
                if (raidPartySlotList[i].isLinked)
                {
                    string characterId = raidPartySlotList[i].GetCharacterID();
                    partyMemberList.Add(characterId);
                }
            }

            return partyMemberList;
        }

        [NotNull]
        public List<string> GetSubPartyMemberList()
        {
            var partyMemberList = new List<string>();

            // Reads indexes 4-7, so raidPartySlotList needs at least eight entries.
            for (int i = 4; i < 8; i++)
            {
                if (raidPartySlotList[i].isLinked)
                {
                    string characterId = raidPartySlotList[i].GetCharacterID();
                    partyMemberList.Add(characterId);
                }
            }

            return partyMemberList;
        }

        /// <summary>
        /// Does nothing unless the result is Ok. The dungeon code is stored before OnOpenGuildRaid
        /// runs and before the phase switches to Combat.
        /// </summary>
        private void OnCallbackGuildRaidJoin(CodeType resultCode, long guildRaidDungeonCode, JSONObject json, string[] aMainCharId, string[] aSubCharId)
        {
            if (resultCode == CodeType.Ok)
            {
                PGSHelper.CheckPGS_JoinRaid();
                Singleton<GamePhaseManager>.Instance.ActiveDungeonCode = guildRaidDungeonCode;
                Singleton<DungeonManager>.Instance.OnOpenGuildRaid(json, aMainCharId, aSubCharId);
                Singleton<GamePhaseManager>.Instance.GamePhase = EGamePhase.Combat;
                Singleton<GamePhaseManager>.Instance.IsGuildRaid = true;
            }
        }

        //GuildRaid
        protected void OKHandler(DialogAnswerType dialogAnser)
        {
            // Closes this panel first, then the guild raid dialog if one exists, then refreshes
            // the guild main panel.
            Close();
            GuildRaidDialog dlg = Singleton<GamePhaseManager>.Instance.GetGuildRaidDialog();
            if (dlg == null) return;

            dlg.Close();
            GuildMainPanel.instance.SetMyGuild();
        }

        public void OnClickUserCommentButton()
        {
            CommentBoardDialog dlg = Singleton<GamePhaseManager>.Instance.GetCommentBoardDialog();
            if (dlg != null)
            {
                // The board is keyed by the cached dungeon code, which stays 0 until
                // ShowCharacterList runs.
                dlg.SetBoard("guildRaid", _cashedCodeDungeon);
                dlg.Open();
            }
        }
    }
}
