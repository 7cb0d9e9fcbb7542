/*
 * Lets the player build a dungeon party of three own characters plus one friend character in four
 * slots. Below it, a reserve list shows either the player's own characters or suggested friends,
 * depending on the active tab. Open resets to the own-character tab and calls Set, which rebuilds
 * the party slots from DungeonManager's character list and refills the reserve list. Clicking a
 * reserve entry copies it into the first free own slot or into the friend slot, and clicking a
 * remove button empties a slot and switches to the tab that can refill it. partyCharacterIdList
 * records the chosen unit ids and is what GetPartyList, GetFriendId and GetFriend read back;
 * SetSuggestList supplies the data for the friend tab and for GetFriend.
 */
using Corgi.Spec;
using Corgi.GameLogic;
using UnityEngine;
using System.Collections.Generic;

namespace Corgi.UI
{
    public class PartySelectDialog : DialogBase
    {
        /// <summary>
        /// Portrait, reserve and remove-button arrays are indexed by slot, and
        /// partyRemoveButtonList is read at the same index as partyPortraitList, so it needs at
        /// least as many entries.
        /// </summary>
        public UnitPortraitSprite[] partyPortraitList;
        public PartyCharacterInfo[] reserveCharacterList;
        public UIButton[] partyRemoveButtonList;

        public UIToggle MyCharacterTab;
        public UIToggle FriendsCharacterTab;
        public UILabel FriendNameLabel;

        /// <summary>
        /// Slot 3 holds the friend character; the slots below it hold the player's own characters.
        /// </summary>
        private const int FRIEND_INDEX = 3;

        private int _tabIndex;
        /// <summary>
        /// Filled only through SetSuggestList; it feeds the friend tab and is searched by
        /// GetFriend.
        /// </summary>
        private List<Partner> suggestFriendList = new List<Partner>();
        
        /// <summary>
        /// Unit id per party slot, null when empty; this is the dialog's record of the chosen party
        /// and is kept in step with the portraits.
        /// </summary>
        private string[] partyCharacterIdList = new string[4];

        public PartySelectDialog()
        {

        }

        private void OnDestry()
        {
            suggestFriendList.Clear();
            suggestFriendList = null;
        }

        /// <summary>
        /// Setting the same value does nothing; a new value turns on the matching toggle (0 for own
        /// characters, any other value for friends) but does not refresh the reserve list, which
        /// OnClickCharacterTab does.
        /// </summary>
        public int TabIndex
        {
            get
            {
                return _tabIndex;
            }
            set
            {
                if (_tabIndex != value)
                {
                    _tabIndex = value;

                    if (_tabIndex == 0)
                    {
                        MyCharacterTab.value = true;
                    }
                    else
                    {
                        FriendsCharacterTab.value = true;
                    }
                }
            }
        }

        public override void Open()
        {
            base.Open();

            // Because the setter ignores an unchanged value, reopening while already on tab 0
            // leaves the toggles untouched.
            TabIndex = 0;
            Set();
        }


        public override void Close()
        {
            Singleton<GuideManager>.Instance.RemoveGuideCondition(GuideConditionType.DS_PARTY_DECK);

            base.Close();
        }

        public void Set()
        {
            SetPartyCharacters();
            SetReserveCharacters();
        }

        private void SetPartyCharacters()
        {
            int index = 0;

            // Every slot is cleared first, so slots with no matching character end up empty.
            for (index = 0; index < partyPortraitList.Length; index++)
            {
                if (partyPortraitList[index] != null)
                {
                    partyPortraitList[index].Clear();
                    partyRemoveButtonList[index].gameObject.SetActive(false);
                }
            }

            for (int curSlot = 0; curSlot < partyCharacterIdList.Length; curSlot++)
            {
                partyCharacterIdList[curSlot] = null;
            }

            List<Corgi.GameLogic.Character> temp = Singleton<DungeonManager>.Instance.CharList;

            // Characters are matched to slots by position: CharList entry i fills slot i, and a
            // null entry leaves its slot empty. A character at the friend position is not carried
            // over, so the friend slot always starts cleared.
            for (int i = 0; i < temp.Count; i++)
            {
                if(temp[i] == null)
                {
                    continue;
                }

                if (partyPortraitList[i] != null)
                {
                    if (i != FRIEND_INDEX)
                    {
                        partyRemoveButtonList[i].gameObject.SetActive(true);
                        partyPortraitList[i].PortraitName = temp[i].PortraitName;
                        partyPortraitList[i].SetStamina(temp[i].CurStamina, temp[i].MaxStamina);
                        partyCharacterIdList[i] = temp[i].Id;
                    }
                    else
                    {
                        partyPortraitList[i].Clear();
                        partyCharacterIdList[i] = null;
                    }
                }
            }
        }

        private void SetReserveCharacters()
        {
            for (int index = 0; index < reserveCharacterList.Length; index++)
            {
                if (reserveCharacterList[index] != null)
                {
                    reserveCharacterList[index].Clear();
                }
            }

            if (TabIndex == 0)
            {
                List<CharacterItem> temp = Singleton<Player>.Instance.CharList;

                // Player character i goes into reserve slot i. Characters beyond the length of
                // reserveCharacterList are not shown, and the same holds for the friend list
                // below.
                for (int i = 0; i < temp.Count && i < reserveCharacterList.Length; i++)
                {
                    if (temp[i] != null && reserveCharacterList[i] != null)
                    {
                        reserveCharacterList[i].Set(temp[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < suggestFriendList.Count && i < reserveCharacterList.Length; i++)
                {
                    if (suggestFriendList[i] != null && reserveCharacterList[i] != null)
                    {
                        reserveCharacterList[i].Set(suggestFriendList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the entries into the dialog's own list, so later changes to suggestList do not
        /// reach it.
        /// </summary>
        public void SetSuggestList(List<Partner> suggestList)
        {
            suggestFriendList.Clear();
            foreach (var friend in suggestList)
            {
                suggestFriendList.Add(friend);
            }
        }

        /// <summary>
        /// A unit already in any slot is ignored; otherwise it goes into the first empty slot
        /// before FRIEND_INDEX, and if slots 0 to 2 are all filled nothing changes. Example: ids
        /// [a, null, c, null] plus unit b gives [a, b, c, null].
        /// </summary>
        private void AddReserveCharacter(long unitCode, string unitId, string unitName
            , string portraitName, int stamina, int MaxStamina)
        {
            for (int slotIndex = 0; slotIndex < partyCharacterIdList.Length; slotIndex++)
            {
                if (partyCharacterIdList[slotIndex] == unitId)
                {
                    return;
                }
            }

            for (int slotIndex = 0; slotIndex < partyCharacterIdList.Length; slotIndex++)
            {
                // Stopping at the friend slot keeps an own character from landing there.
                if (slotIndex == FRIEND_INDEX)
                {
                    break;
                }

                if (partyCharacterIdList[slotIndex] == null)
                {
                    if (partyPortraitList[slotIndex] != null)
                    {
                        partyPortraitList[slotIndex].PortraitName = portraitName;
                        partyPortraitList[slotIndex].SetStamina(stamina, MaxStamina);
                    }

                    partyRemoveButtonList[slotIndex].gameObject.SetActive(true);

                    partyCharacterIdList[slotIndex] = unitId;
                    return;
                }
            }
        }

        /// <summary>
        /// Unlike own characters, the friend slot is simply overwritten, so picking another friend
        /// replaces the current one.
        /// </summary>
        private void AddFriendCharacter(long unitCode, string unitId, string unitName, string portraitName)
        {
            if (FRIEND_INDEX >= partyCharacterIdList.Length)
            {
                return;
            }

            if (partyPortraitList[FRIEND_INDEX] != null)
            {
                partyPortraitList[FRIEND_INDEX].PortraitName = portraitName;
            }

            partyCharacterIdList[FRIEND_INDEX] = unitId;
            FriendNameLabel.text = unitName;
            
            partyRemoveButtonList[FRIEND_INDEX].gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns one entry per own slot, nulls included, so the caller sees empty positions; with
        /// four slots, [a, null, c, f] yields [a, null, c].
        /// </summary>
        public List<string> GetPartyList()
        {
            List<string> partyUnitIdList = new List<string>();

            for (int slotIndex = 0; slotIndex < partyCharacterIdList.Length; slotIndex++)
            {
                if (slotIndex == FRIEND_INDEX)
                {
                    continue;
                }

                partyUnitIdList.Add(partyCharacterIdList[slotIndex]);
            }

            return partyUnitIdList;
        }

        public string GetFriendId()
        {
            if (FRIEND_INDEX >= partyCharacterIdList.Length)
            {
                return null;
            }

            return partyCharacterIdList[FRIEND_INDEX];
        }

        /// <summary>
        /// Matches the friend slot's id against the suggested list; returns null when the slot is
        /// empty or the id is not among the suggestions.
        /// </summary>
        public Partner GetFriend()
        {
            string friendId = GetFriendId();

            foreach (Partner friend in suggestFriendList)
            {
                if (friend.Id == friendId)
                {
                    return friend;
                }
            }

            return null;
        }

        public void OnClickCombatStartButton()
        {
            // Acts only when the current scene manager is a NewWorldmapSceneManager; otherwise the
            // click does nothing.
            NewWorldmapSceneManager manager = Singleton<GamePhaseManager>.Instance.GetSceneManager() as NewWorldmapSceneManager;
            
            if (manager != null)
            {
                manager.EnterDungeon();
            }
        }

        public void OnClickCharacterTab(int tabId)
        {
            // The reserve list is refreshed only on an actual tab change.
            if (TabIndex != tabId)
            {
                TabIndex = tabId;
                SetReserveCharacters();
            }
        }
        
        public void OnClickAddReserveCharacterButton(int buttonId)
        {
            // Only the upper bound is checked against the reserve list.
            if (buttonId >= reserveCharacterList.Length)
            {
                return;
            }

            PartyCharacterInfo unit = reserveCharacterList[buttonId];

            if (unit != null)
            {
                long unitCode = unit.UnitCode;
                string unitId = unit.UnitId;
                string unitName = unit.UnitName;
                string portraitName = unit.PortraitName;
                
                // The active tab decides whether the entry joins as an own character or as the
                // friend.
                if (TabIndex == 0)
                {
                    AddReserveCharacter(unitCode, unitId, unitName, portraitName, unit.Stamina, unit.MaxStamina);
                }
                
                else
                {
                    AddFriendCharacter(unitCode, unitId, unitName, portraitName);
                }
            }
        }

        public void OnClickRemovePartyButton(int buttonId)
        {
            if (buttonId >= partyPortraitList.Length)
            {
                return;
            }

            UnitPortraitSprite unit = partyPortraitList[buttonId];

            if (unit != null)
            {
                unit.Clear();

                partyCharacterIdList[buttonId] = null;

                partyRemoveButtonList[buttonId].gameObject.SetActive(false);

                // Switches to the tab whose list can refill the emptied slot: friends for the
                // friend slot, own characters otherwise.
                if (buttonId == FRIEND_INDEX)
                {
                    OnClickCharacterTab(1);
                    FriendNameLabel.text = null;
                }
                else
                {
                    OnClickCharacterTab(0);
                }
            }
        }

        /// <summary>
        /// Each suggested partner gets its own OnDestroy call before the list is dropped.
        /// </summary>
        void OnDestroy()
        {
            if (suggestFriendList != null)
            {
                foreach (Partner partner in suggestFriendList)
                {
                    partner.OnDestroy();
                }

                suggestFriendList.Clear();
                suggestFriendList = null;
            }
        }
    }
}
