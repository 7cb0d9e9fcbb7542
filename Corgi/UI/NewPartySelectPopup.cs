using System;
using System.Collections;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Protocol;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    /// <summary>
    /// Party picker shown before a dungeon, raid, abyss or expedition entry. The player's heroes
    /// are listed as SlotItemSubCharacter slots (the wrap content reuses at most maxSlot of them);
    /// adding one puts it in the first empty party slot, and once those are full in the friend
    /// slot. A borrowed friend goes to the friend slot only. The start button hands the party to
    /// the world map (dungeon, abyss) or sends the raid open/join request; the expedition
    /// subclasses have their own start button.
    /// </summary>
    public class NewPartySelectPopup : DialogBase
    {
        public enum ePartySelectType
        {
            eParty_Dungeon,
            eParty_Explore,
            eParty_Abyss,
            eParty_RaidOpen,
            eParty_RaidJoin,
            eParty_BossRaidOpen,
            eParty_BossRaidJoin,
            RAIDJOIN = eParty_RaidJoin,
            RAIDBOSSJOIN = eParty_BossRaidJoin,
        }

        /// <summary>
        /// Only this many hero slot objects are made; further heroes reuse them through the wrap
        /// content.
        /// </summary>
        public int maxSlot = 6;

        public List<SlotItemPartyMember> slotPartyMemberList = new List<SlotItemPartyMember>();
        public SlotItemPartyFriend slotPartyFriend;
        public PartySelectFriendScrollList friendScrollList;

        public UIScrollView scrollView;
        public UIWrapContent _wrapContent;
        public UIButton startButton;

        [HideInInspector]
        public NewWorldmapSceneManager worldSceneManager;

        protected ePartySelectType currentPartyType = ePartySelectType.eParty_Dungeon;

        private int _addedCharacterNum;
        private List<CharacterItem> sortedCharList = new List<CharacterItem>();
        private List<SlotItemSubCharacter> slotMyHeroList = new List<SlotItemSubCharacter>();

        public ePartySelectType PartySelectType
        {
            get { return currentPartyType; }
            set { currentPartyType = value; }
        }

        /// <summary>
        /// Stamina one hero spends on the selected dungeon (0 when the dungeon is unknown).
        /// </summary>
        public virtual int CurrentSelectedDungeonStamina
        {
            get
            {
                SpecDungeonInfo dungeonInfo = CorgiLogicHelper.GetSpecDungeonInfo(Singleton<GamePhaseManager>.Instance.ActiveDungeonCode);
                return (dungeonInfo != null) ? dungeonInfo.stamina : 0;
            }
        }

        protected override void Awake()
        {
            // A popup placed without a type is the adventure party picker; subclasses and the raid
            // picker set theirs before this runs.
            if (CorgiWidgetType == UIWidgetType.Undefined)
            {
                CorgiWidgetType = UIWidgetType.PartySelectDialog;
            }

            if (_wrapContent != null)
            {
                _wrapContent.onInitializeItem = OnWrapContentInitializeItem;
            }

            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                if (slot != null)
                    slot.owner = this;
            }

            if (slotPartyFriend != null)
                slotPartyFriend.owner = this;

            if (friendScrollList != null)
                friendScrollList.owner = this;

            base.Awake();
        }

        public override void Open()
        {
            if (worldSceneManager == null)
                worldSceneManager = Singleton<GamePhaseManager>.Instance.GetSceneManager<NewWorldmapSceneManager>();

            base.Open();

            CheckDuplicatedCharacter();
        }

        /// <summary>
        /// Empties the party, lists the heroes (those who can go first) and puts the heroes of the
        /// last adventure back in the party when they can still go.
        /// </summary>
        public void LoadMyHeroList(List<CharacterItem> characterList)
        {
            ClearParty();

            sortedCharList = SortCharacterListByDungeonStamina(characterList, Singleton<OptionManager>.Instance.PartySortType);

            _addedCharacterNum = 0;
            foreach (SlotItemSubCharacter slotItemMyHero in slotMyHeroList)
            {
                Destroy(slotItemMyHero.gameObject);
            }
            slotMyHeroList.Clear();

            // Started by name, so the StopCoroutine by name reaches it.
            StopCoroutine("CrtSetCharacterList");
            if (gameObject.activeInHierarchy)
                StartCoroutine("CrtSetCharacterList");
        }

        public void LoadFriendList(List<Partner> friendList)
        {
            if (friendScrollList == null || friendList == null)
                return;

            friendScrollList.Clear();
            friendScrollList.SetFriendList(Singleton<SocialSortingManager>.Instance.Sort(Singleton<OptionManager>.Instance.PartyFriendSortType, friendList), -1);
        }

        private IEnumerator CrtSetCharacterList()
        {
            // One frame for the slots destroyed above to go.
            yield return 0;

            for (int i = 0; i < sortedCharList.Count; i++)
            {
                if (sortedCharList[i] == null)
                    continue;

                yield return StartCoroutine(AddSlotItem(sortedCharList[i]));
            }

            if (currentPartyType == ePartySelectType.eParty_Dungeon)
            {
                AddLastPlayedMembers();
            }

            Invoke("ScrollviewReposition", 0f);
        }

        private IEnumerator AddSlotItem(CharacterItem character)
        {
            _addedCharacterNum++;

            if (slotMyHeroList.Count < maxSlot)
            {
                IResourcesStack resStack = ResourcePool.instance.GetResourcesStack(CorgiConst.SLOTITEM_PARTYCHARACTER, ResourcePool.eLoadType.E_SYNC_LOAD);
                if (resStack == null)
                {
                    yield break;
                }

                while (!resStack.IsDone)
                {
                    yield return 0;
                }

                GameObject slotGo = resStack.Alloc() as GameObject;
                SlotItemSubCharacter slotCharacter = (slotGo != null) ? slotGo.GetComponent<SlotItemSubCharacter>() : null;
                if (slotCharacter == null)
                {
                    yield break;
                }

                // Names run from 1 to maxSlot, so SortAlphabetically keeps creation order.
                slotGo.name = _addedCharacterNum.ToString();
                if (_wrapContent != null)
                    slotGo.transform.parent = _wrapContent.transform;
                slotGo.transform.localPosition = Vector3.zero;
                slotGo.transform.localScale = Vector3.one;
                slotGo.SetActive(true);

                slotCharacter.owner = this;
                slotCharacter.SetCharacterInfo(character);
                slotCharacter.Layer = (CorgiLayer)gameObject.layer;

                if (IsPartyMember(character.Id))
                    slotCharacter.DisableSlot();

                slotMyHeroList.Add(slotCharacter);

                SetWrapMinMax(_addedCharacterNum - 1, 0);
                if (_wrapContent != null)
                    _wrapContent.SortAlphabetically();
            }
            else
            {
                SetWrapMinMax(_addedCharacterNum - 1, 0);
                if (_wrapContent != null)
                    _wrapContent.WrapContent();
            }
        }

        private void OnWrapContentInitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            SlotItemSubCharacter slot = go.GetComponent<SlotItemSubCharacter>();
            // The wrap range runs from 0 downward, so real index -3 shows sortedCharList[3].
            int index = Math.Abs(realIndex);
            if (slot == null || _addedCharacterNum <= index)
            {
                return;
            }

            CharacterItem character = sortedCharList[index];
            slot.gameObject.SetActive(true);
            slot.SetCharacterInfo(character);

            if (IsPartyMember(character.Id))
            {
                slot.DisableSlot();
            }
        }

        /// <summary>
        /// min arrives as a positive index and the range grows into negative indices; a single
        /// hero still gets -1..0, since equal bounds mean unlimited.
        /// </summary>
        private void SetWrapMinMax(int min, int max)
        {
            if (_wrapContent == null)
                return;

            _wrapContent.maxIndex = max;
            _wrapContent.minIndex = -min;

            if (min == 0)
            {
                _wrapContent.minIndex = -1;
            }
        }

        public void ScrollviewReposition()
        {
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Heroes who can go (not on an expedition, enough stamina for the selected dungeon) come
        /// first, each group in the given sort order (level, then score, when it names none).
        /// </summary>
        public List<CharacterItem> SortCharacterListByDungeonStamina(List<CharacterItem> characterList, SocialSortType sortType)
        {
            List<CharacterItem> readyList = new List<CharacterItem>();
            List<CharacterItem> lackList = new List<CharacterItem>();

            int requiredStamina = (currentPartyType == ePartySelectType.eParty_Dungeon) ? CurrentSelectedDungeonStamina : 0;

            foreach (CharacterItem c in characterList)
            {
                if (c == null)
                    continue;

                if (c.ExploreId == null && c.CurStamina >= requiredStamina)
                    readyList.Add(c);
                else
                    lackList.Add(c);
            }

            Comparison<CharacterItem> comparison = GetCharacterComparison(sortType);
            readyList.Sort(comparison);
            lackList.Sort(comparison);

            readyList.AddRange(lackList);
            return readyList;
        }

        private static Comparison<CharacterItem> GetCharacterComparison(SocialSortType sortType)
        {
            switch (sortType)
            {
                case SocialSortType.CSHighOrder:
                    return (a, b) => b.CharacterScore.CompareTo(a.CharacterScore);
                case SocialSortType.CSLowOrder:
                    return (a, b) => a.CharacterScore.CompareTo(b.CharacterScore);
                case SocialSortType.ClassTypeOrder:
                    return (a, b) => ((int)a.CharType).CompareTo((int)b.CharType);
                case SocialSortType.ClassTypeOrderReverse:
                    return (a, b) => ((int)b.CharType).CompareTo((int)a.CharType);
                case SocialSortType.StaminaOrder:
                    return (a, b) => b.CurStamina.CompareTo(a.CurStamina);
            }

            return (a, b) => (b.Level != a.Level) ? b.Level.CompareTo(a.Level) : b.CharacterScore.CompareTo(a.CharacterScore);
        }

        /// <summary>
        /// Puts the hero of the slot in the first empty party slot, or in the friend slot when the
        /// party slots are full. With no room at all the hero slot is enabled again.
        /// </summary>
        public void AddPartyMember(SlotItemSubCharacter slotCharacter, bool isTweenScale = false)
        {
            if (slotCharacter == null || slotCharacter.CachedCharacter == null)
                return;

            if (!AddCharacterToParty(slotCharacter.CachedCharacter, isTweenScale))
            {
                slotCharacter.ActiveSlot();
                return;
            }

            CheckDuplicatedCharacter();
        }

        public void AddPartyFriend(SlotItemSubCharacter slotCharacter)
        {
            if (slotCharacter == null || slotCharacter.CachedFriend == null || slotPartyFriend == null)
                return;

            slotPartyFriend.AddFriend(slotCharacter.CachedFriend);
            Singleton<FriendManager>.Instance.SetSuggestFriend(slotCharacter.CachedFriend);

            CheckDuplicatedCharacter();
        }

        private bool AddCharacterToParty(CharacterItem character, bool isTweenScale)
        {
            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                if (slot != null && slot.IsSlotEmpty())
                {
                    slot.AddCharacter(character, isTweenScale);
                    return true;
                }
            }

            if (slotPartyFriend != null && slotPartyFriend.IsSlotEmpty())
            {
                slotPartyFriend.AddCharacter(character, isTweenScale);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tutorial: the player's heroes with these codes join the party.
        /// </summary>
        public void ReservePartyMember(List<long> characterCodeList)
        {
            if (characterCodeList == null)
                return;

            foreach (long code in characterCodeList)
            {
                CharacterItem character = Player.Instance.CharList.Find(c => c != null && c.Code == code);
                if (character == null || IsPartyMember(character.Id))
                    continue;

                if (AddCharacterToParty(character, false))
                {
                    SlotItemSubCharacter slot = FindHeroSlot(character.Id);
                    if (slot != null)
                        slot.DisableSlot();
                }
            }

            CheckDuplicatedCharacter();
        }

        /// <summary>
        /// The heroes of the last adventure who can still go are put back in the party.
        /// </summary>
        private void AddLastPlayedMembers()
        {
            List<string> lastPlayedList = Singleton<GamePhaseManager>.Instance.LastPlayedCharacterList;
            if (lastPlayedList == null)
                return;

            foreach (string characterId in new List<string>(lastPlayedList))
            {
                SlotItemSubCharacter slot = FindHeroSlot(characterId);
                if (slot == null || slot.ActiveDisableCoverBG || IsPartyMember(characterId))
                    continue;

                if (slot.CachedCharacter.CurStamina < CurrentSelectedDungeonStamina)
                    continue;

                slot.LastPlayedMemberAddParty();
            }
        }

        /// <summary>
        /// A hero leaving the party gets its list slot back.
        /// </summary>
        public virtual void DropCharacter(CharacterItem characterItem)
        {
            if (characterItem == null)
                return;

            foreach (SlotItemSubCharacter slot in slotMyHeroList)
            {
                if (slot != null && slot.CachedCharacter != null && slot.CachedCharacter.Id == characterItem.Id)
                {
                    slot.ActiveSlot();
                }
            }
        }

        /// <summary>
        /// Two party members of the same class get the duplicate cover; returns whether any did.
        /// </summary>
        public bool CheckDuplicatedCharacter()
        {
            Dictionary<CharacterType, int> typeCount = new Dictionary<CharacterType, int>();

            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                if (slot != null && !slot.IsSlotEmpty())
                    CountType(typeCount, slot.CachedCharacter.CharType);
            }

            CharacterItem friendSlotCharacter = GetFriendSlotCharacter();
            if (friendSlotCharacter != null)
                CountType(typeCount, friendSlotCharacter.CharType);

            bool hasDuplicated = false;
            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                if (slot == null)
                    continue;

                bool duplicated = !slot.IsSlotEmpty() && typeCount[slot.CachedCharacter.CharType] > 1;
                slot.ShowDuplicatedCharacterCover(duplicated);
                hasDuplicated |= duplicated;
            }

            if (slotPartyFriend != null)
            {
                bool duplicated = friendSlotCharacter != null && typeCount[friendSlotCharacter.CharType] > 1;
                slotPartyFriend.ShowDuplicatedCharacterCover(duplicated);
                hasDuplicated |= duplicated;
            }

            return hasDuplicated;
        }

        private static void CountType(Dictionary<CharacterType, int> typeCount, CharacterType charType)
        {
            int count;
            typeCount.TryGetValue(charType, out count);
            typeCount[charType] = count + 1;
        }

        private CharacterItem GetFriendSlotCharacter()
        {
            if (slotPartyFriend == null || slotPartyFriend.IsSlotEmpty())
                return null;

            return (slotPartyFriend.Friend != null) ? slotPartyFriend.Friend.Character : slotPartyFriend.SubCharacter;
        }

        /// <summary>
        /// One entry per party slot, in slot order, null for an empty slot (the dungeon keeps the
        /// position as the hero's place in the line).
        /// </summary>
        public List<string> GetPartyMemeberList()
        {
            List<string> partyList = new List<string>();

            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                partyList.Add(slot != null ? slot.GetCharacterID() : null);
            }

            return partyList;
        }

        public CharacterItem GetPartyMemberInFriendSlot()
        {
            return (slotPartyFriend != null) ? slotPartyFriend.SubCharacter : null;
        }

        public Partner GetPartyFriend()
        {
            return (slotPartyFriend != null) ? slotPartyFriend.Friend : null;
        }

        public bool IsPartyMember(string characterId)
        {
            if (characterId == null)
                return false;

            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                if (slot != null && slot.GetCharacterID() == characterId)
                    return true;
            }

            CharacterItem friendSlotCharacter = GetPartyMemberInFriendSlot();
            return friendSlotCharacter != null && friendSlotCharacter.Id == characterId;
        }

        /// <summary>
        /// After a stamina refill: the hero's list slot is drawn again (and stays greyed while the
        /// hero is in the party).
        /// </summary>
        public void UpdateCharacterInfo(CharacterItem character)
        {
            if (character == null)
                return;

            SlotItemSubCharacter slot = FindHeroSlot(character.Id);
            if (slot == null)
                return;

            slot.SetCharacterInfo(character);

            if (IsPartyMember(character.Id))
                slot.DisableSlot();
        }

        private SlotItemSubCharacter FindHeroSlot(string characterId)
        {
            foreach (SlotItemSubCharacter slot in slotMyHeroList)
            {
                if (slot != null && slot.CachedCharacter != null && slot.CachedCharacter.Id == characterId)
                    return slot;
            }
            return null;
        }

        private void ClearParty()
        {
            foreach (SlotItemPartyMember slot in slotPartyMemberList)
            {
                if (slot != null)
                    slot.DropCharacter();
            }

            if (slotPartyFriend != null)
            {
                slotPartyFriend.DropCharacter();
                slotPartyFriend.Clear();
            }

            CheckDuplicatedCharacter();
        }

        /// <summary>
        /// The start button: an empty party is refused; otherwise the adventure and the abyss go
        /// through the world map, and a raid is opened or joined here.
        /// </summary>
        public void OnClickStartButton()
        {
            List<string> partyList = GetPartyMemeberList();
            if (partyList.TrueForAll(id => id == null) && GetPartyMemberInFriendSlot() == null)
            {
                Dialog dialog = Singleton<GamePhaseManager>.Instance.GetDialogUI();
                if (dialog != null)
                {
                    dialog.ShowDialog(GameDataString.GetString("ExploreNotSelectParty"), DialogType.OKOnly);
                    dialog.Title = GameDataString.GetString("DialogNotice");
                }
                return;
            }

            switch (currentPartyType)
            {
                case ePartySelectType.eParty_Dungeon:
                    if (worldSceneManager != null)
                        worldSceneManager.EnterDungeon();
                    break;

                case ePartySelectType.eParty_Abyss:
                    if (worldSceneManager != null)
                        worldSceneManager.EnterAbyss();
                    break;

                case ePartySelectType.eParty_RaidOpen:
                    RequestRaidOpen(partyList);
                    break;

                case ePartySelectType.eParty_RaidJoin:
                    RequestRaidJoin(partyList);
                    break;

                case ePartySelectType.eParty_BossRaidOpen:
                    RequestBossRaidOpen(partyList);
                    break;

                case ePartySelectType.eParty_BossRaidJoin:
                    RequestBossRaidJoin(partyList);
                    break;
            }
        }

        private void RequestRaidOpen(List<string> partyList)
        {
            SummonItem summonItem = Singleton<RaidManager>.Instance.SelectSummonItem;
            if (summonItem == null || worldSceneManager == null || !Singleton<DungeonManager>.Instance.OpenRaid(partyList))
                return;

            Singleton<CorgiClient>.Instance.Request(new RaidOpen(summonItem.Code.ToString(), partyList, worldSceneManager.OnOpenRaidCallback));
        }

        private void RequestRaidJoin(List<string> partyList)
        {
            RaidInfo raidInfo = Singleton<RaidManager>.Instance.SelectRaidInfo;
            if (raidInfo == null || worldSceneManager == null || !Singleton<DungeonManager>.Instance.OpenRaid(partyList))
                return;

            Singleton<CorgiClient>.Instance.Request(new RaidJoin(raidInfo.RaidShard, raidInfo.RaidId, partyList, worldSceneManager.OnJoinRaidCallback));
        }

        private void RequestBossRaidOpen(List<string> partyList)
        {
            BossRaidSummonInfo summonInfo = Singleton<RaidManager>.Instance.selectedBossRaidSummonInfo;
            if (summonInfo == null || summonInfo.specRaidDungeonInfo == null || worldSceneManager == null || !Singleton<DungeonManager>.Instance.OpenRaid(partyList))
                return;

            Singleton<CorgiClient>.Instance.Request(new BossRaidOpen(summonInfo.specRaidDungeonInfo.code, summonInfo.bossRaidType, partyList, worldSceneManager.OnOpenRaidCallback));
        }

        private void RequestBossRaidJoin(List<string> partyList)
        {
            RaidInfo raidInfo = Singleton<RaidManager>.Instance.SelectRaidInfo;
            if (raidInfo == null || worldSceneManager == null || !Singleton<DungeonManager>.Instance.OpenRaid(partyList))
                return;

            Singleton<CorgiClient>.Instance.Request(new BossRaidJoin(raidInfo.RaidShard, raidInfo.RaidId, partyList, worldSceneManager.OnJoinRaidCallback));
        }
    }
}
