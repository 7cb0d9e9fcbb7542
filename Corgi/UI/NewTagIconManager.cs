/*
 * Keeps a per-type "new" badge flag, mirrors it onto the icon that UINewTagIconRegister returns,
 * and stores a per-account snapshot of what the player has already seen in a JSON file. The
 * snapshot covers friend names, friend request names, special dungeon codes, raid ids, a prologue
 * flag and a guild invite count. The friend and guild login checks call Load once, compare live
 * data from FriendManager, GuildManager, Player and RaidManager against the snapshot, show badges
 * for anything not in it, and then Save so later checks start from the current state. The special
 * dungeon and raid checks do not load or save, so they rely on Load having run earlier. Load and
 * Save do nothing until Player.Instance.Id is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi.Spec;
using Corgi.GameLogic;
using Corgi;

namespace Corgi.UI
{
    /// <summary>
    /// Reached through Singleton&lt;NewTagIconManager&gt;, so badge flags and the loaded snapshot
    /// are shared by every caller.
    /// </summary>
    public class NewTagIconManager : Singleton<NewTagIconManager>
    {
        /// <summary>
        /// LoadJsonData skips any key it cannot find, so renaming a key makes files already written
        /// lose that field on their next load.
        /// </summary>
        private const string FILE_NAME = "newTagUserData.json";
        private const string FRIENDS_KEY = "friendList";
        private const string REQUESTED_FRIENDS_KEY = "requestedFriendList";
        private const string SPECIAL_DUNGEONS_KEY = "specialDungeonList";
        private const string RAID_LIST_KEY = "raidList";
        private const string PROLOGUE_KEY = "prologue";
        private const string REQUESTED_GUILD_KEY = "requestedGuildKey";

        /// <summary>
        /// Holds the badge flag for each type. The constructor fills it, and ShowNew and HideNew
        /// only change flags for types that are already keys.
        /// </summary>
        private Dictionary<NewTagIconType, bool> _newStateList = new Dictionary<NewTagIconType, bool>();

        /// <summary>
        /// Snapshot read from the file by Load. Saving does not write these two lists back;
        /// GetJsonData takes the names from FriendManager instead.
        /// </summary>
        private List<string> _friendList = new List<string>();
        private List<string> _requestedFriendList = new List<string>();
        /// <summary>
        /// Special dungeon group codes from the last load. They are compared against Player's term
        /// and period dungeon lists.
        /// </summary>
        private List<int> _specialDungeonList = new List<int>();
        /// <summary>
        /// Raid ids treated as seen. UpdateHidingData replaces them, and SaveRaidList writes this
        /// list rather than RaidManager's live list.
        /// </summary>
        private List<string> _raidList = new List<string>();

        /// <summary>
        /// Stays true when no file exists or the file belongs to another nickname.
        /// </summary>
        public bool isShowPrologue = true;

        /// <summary>
        /// Guild invite count seen at the last check. CheckNewRequestedGuildCount compares the live
        /// count against it.
        /// </summary>
        private int _requestGuildListCount = 0;

        /// <summary>
        /// Set only after a load attempt with a known player Id. A call made earlier returns
        /// without setting it, so a later call retries.
        /// </summary>
        private bool _isLoad = false;
        private bool _isLoginCheckFriendList = false;
        private bool _isLoginCheckReqFriendList = false;
        private bool _isLoginCheckSpecialDungeon = false;

        public NewTagIconManager()
        {
            // Seeds enum values 0 through 28 as hidden. For any other value ShowNew and HideNew
            // still toggle the icon, but no flag is kept and IsNew stays false.
            for(int i = 0; i < 29; i++)
            {
                _newStateList.Add((NewTagIconType)i, false);
            }
        }

        public bool IsNew (NewTagIconType type)
        {
            // A type that is not a key counts as not new.
            return (_newStateList.ContainsKey(type) && _newStateList[type]);
        }

        /// <summary>
        /// Re-applies the stored flag to the icon, for example after the icon is created. A true
        /// flag can still be refused by CheckAreadySeenNew.
        /// </summary>
        public void UpdateNewState(NewTagIconType type)
        {
            if(_newStateList.ContainsKey(type) && _newStateList[type])
            {
                ShowNew(type);
            }
            else
            {
                HideNew(type);
            }
        }

        /// <summary>
        /// Shows or hides the 'new' mark of every type by its recorded state.
        /// </summary>
        public void UpdateNewStateAll()
        {
            // Iterates over a copy of the keys because ShowNew and HideNew assign into
            // _newStateList, and changing a dictionary while enumerating its live key collection
            // can throw InvalidOperationException.
            foreach (NewTagIconType type in new List<NewTagIconType>(_newStateList.Keys))
            {
                UpdateNewState(type);
            }
        }

        public void ShowNew (NewTagIconType type)
        {
            // When this returns true, neither the flag nor the icon changes.
            if(CheckAreadySeenNew(type))
            {
                return;
            }
            if (_newStateList.ContainsKey(type))
            {
                _newStateList[type] = true;
            }
            var icon = UINewTagIconRegister.GetNewTagIcon(type);
            if (icon != null)
            {
                icon.Show(true);
            }
        }

        public void HideNew (NewTagIconType type)
        {
            // CheckLinkedNewState currently returns false for every type, so no hide is blocked.
            if(CheckLinkedNewState(type))
            {
                return;
            }
            if(_newStateList.ContainsKey(type))
            {
                _newStateList[type] = false;
            }
            var icon = UINewTagIconRegister.GetNewTagIcon(type);
            if (icon != null)
            {
                icon.Show(false);
            }
        }

        /// <summary>
        /// Only RaidDungeon has an effect. It replaces the seen raids with the raids now playing,
        /// and the next Save persists them, which stops UserLoginCheckNewRaidState from flagging
        /// those raids again.
        /// </summary>
        public void UpdateHidingData(NewTagIconType type)
        {
            if (type == NewTagIconType.RaidDungeon)
            {
                _raidList.Clear();
                var raidList = RaidManager.Instance.RaidPlayingList;
                foreach(var raid in raidList)
                {
                    _raidList.Add(raid.RaidId);
                }
            }
        }

        private bool CheckAreadySeenNew(NewTagIconType type)
        {
            // Returns true only for MailTab while the game is in the MainMenu phase.
            if (type == NewTagIconType.MailTab && GamePhaseManager.Instance.GamePhase == EGamePhase.MainMenu)
            {
                return true;
            }
            return false;
        }

        private bool CheckLinkedNewState (NewTagIconType type)
        {
            return false;
        }

        /// <summary>
        /// Stores the nickname as "userId" so LoadJsonData can ignore a file written by another
        /// account. Friend, request and guild values come from the live managers, so after a save
        /// everything current counts as seen.
        /// </summary>
        JSONObject GetJsonData() {
            JSONObject json = new JSONObject();
            json.AddField("userId", Player.Instance.Nickname);
            json.AddField(PROLOGUE_KEY, isShowPrologue);
            json.AddField(REQUESTED_GUILD_KEY, GuildManager.Instance.MyGuildInviteListInfo.count);

            JSONObject jsonFriends = new JSONObject();
            foreach (var friend in FriendManager.Instance.FriendList)
            {
                jsonFriends.AddField(friend.Name);
            }
            json.AddField(FRIENDS_KEY, jsonFriends);

            JSONObject jsonReqFriends = new JSONObject();
            foreach (var friend in FriendManager.Instance.RequestedList)
            {
                jsonReqFriends.AddField(friend.Name);
            }
            json.AddField(REQUESTED_FRIENDS_KEY, jsonReqFriends);

            // Both helpers take the same JSON object and add their fields to it.
            SaveSepcialDungeunList(ref json);
            SaveRaidList(ref json);

            return json;
        }

        void SaveSepcialDungeunList(ref JSONObject json)
        {
            // When special dungeons are closed, the key is left out, and loading that file keeps
            // whatever _specialDungeonList already held.
            if(!Player.Instance.IsOpenSpecialDungeon())
            {
                return;
            }
            var jsonSpecial = new JSONObject();
            var termDungeonList = Player.Instance.TermDungeonList;
            foreach(var dungeon in termDungeonList)
            {
                // Term and period dungeon codes go into one array. LoadJsonData reads that array
                // back with ParseArrayInt.
                jsonSpecial.AddField(dungeon.dungeonGroupCode);
            }
            var periodDungeonList = Player.Instance.PeriodDungeonList;
            foreach (var dungeon in periodDungeonList)
            {
                jsonSpecial.AddField(dungeon.dungeonGroupCode);
            }
            json.AddField(SPECIAL_DUNGEONS_KEY, jsonSpecial);
        }

        void SaveRaidList(ref JSONObject json)
        {
            var jsonRaid = new JSONObject();
            foreach (var raid in _raidList)
            {
                jsonRaid.AddField(raid);
            }
            json.AddField(RAID_LIST_KEY, jsonRaid);
        }

        /// <summary>
        /// Fields are applied only when the saved userId equals the current nickname; otherwise the
        /// in-memory defaults stay. Each key is optional on its own. The method returns true in
        /// every case.
        /// </summary>
        private bool LoadJsonData(JSONObject json) {
            string userId = CorgiJson.ParseString(json, "userId");
            if(Player.Instance.Nickname == userId)
            {
                if (CorgiJson.IsValid(json, PROLOGUE_KEY))
                {
                    isShowPrologue = CorgiJson.ParseBool(json, PROLOGUE_KEY);
                }
                if (CorgiJson.IsValid(json, FRIENDS_KEY))
                {
                    _friendList = CorgiJson.ParseArrayString(json, FRIENDS_KEY);
                }
                if (CorgiJson.IsValid(json, REQUESTED_FRIENDS_KEY))
                {
                    _requestedFriendList = CorgiJson.ParseArrayString(json, REQUESTED_FRIENDS_KEY);
                }
                if (CorgiJson.IsValid(json, SPECIAL_DUNGEONS_KEY))
                {
                    _specialDungeonList = CorgiJson.ParseArrayInt(json, SPECIAL_DUNGEONS_KEY);
                }
                if (CorgiJson.IsValid(json, RAID_LIST_KEY))
                {
                    _raidList = CorgiJson.ParseArrayString(json, RAID_LIST_KEY);
                }
                if (CorgiJson.IsValid(json, REQUESTED_GUILD_KEY))
                {
                    _requestGuildListCount = CorgiJson.ParseInt(json, REQUESTED_GUILD_KEY);
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing before a player Id exists. Otherwise it rewrites the whole file from
        /// GetJsonData.
        /// </summary>
        public void Save ()
        {
            if(Player.Instance.Id == null)
            {
                return;
            }
            JSONObject contentJson = GetJsonData();
            CorgiFile.WriteStringToFile(contentJson.print(), FILE_NAME);
            Debug.Log("Save Ok newTagUserData.json");
        }

        public void Load()
        {
            if(_isLoad)
            {
                return;
            }
            if (Player.Instance.Id == null)
            {
                return;
            }
            // A null result, such as no file on first run, keeps the defaults. _isLoad is still
            // set, so the file is not read again.
            string jsonStr = CorgiFile.ReadStringFromFile(FILE_NAME);
            if (jsonStr != null)
            {
                JSONObject jsonObject = new JSONObject(jsonStr);
                LoadJsonData(jsonObject);
            }
            _isLoad = true;
        }

        public void UserLoginCheckNewFriendState ()
        {
            // The snapshot must be in place before comparing. Because Save then writes the current
            // names, a new friend raises the badge only on the first check after they appear.
            Load();

            // The badge shows when any current friend is missing from the saved names, and an
            // empty friend list never shows it. Requests below follow the same rule.
            bool isNew = false;

            var friendList = FriendManager.Instance.FriendList;
            foreach(var friend in friendList)
            {
                if(!_friendList.Contains(friend.Name))
                {
                    isNew = true;
                    break;
                }
            }

            if(isNew && friendList.Count > 0)
            {
                ShowNew(NewTagIconType.FriendTab);
                ShowNew(NewTagIconType.FriendMemberIcon);
            }
            // Saves even when nothing is new, so the snapshot always matches the current friend
            // list.
            Save();
        }

        public void UserLoginCheckNewRequestedFriendState()
        {
            // Same flow as the friend check, but it compares against the saved request names.
            Load();

            bool isNew = false;

            var friendReqList = FriendManager.Instance.RequestedList;
            foreach (var friend in friendReqList)
            {
                if (!_requestedFriendList.Contains(friend.Name))
                {
                    isNew = true;
                    break;
                }
            }

            if (isNew && friendReqList.Count > 0)
            {
                ShowNew(NewTagIconType.FriendTab);
                ShowNew(NewTagIconType.FriendAcceptTab);
                ShowNew(NewTagIconType.RequestedFriendMemberIcon);
            }
            Save();
        }

        /// <summary>
        /// Example: with a stored count of 2 and a live count of 3, the badges show, then 3 is
        /// stored and saved. If the count falls from 3 to 1, no badge shows, but 1 is stored, so a
        /// later rise to 2 shows the badges again.
        /// </summary>
        public void CheckNewRequestedGuildCount()
        {
            Load();

            if(_requestGuildListCount < GuildManager.Instance.MyGuildInviteListInfo.count)
            {
                ShowNew(NewTagIconType.FriendTab);
                ShowNew(NewTagIconType.GuildAcceptTab);
                ShowNew(NewTagIconType.RequestedFriendMemberIcon);
            }
            _requestGuildListCount = GuildManager.Instance.MyGuildInviteListInfo.count;
            Save();
        }

        /// <summary>
        /// Sets isNew on each live dungeon object as a side effect, true when its code is not in
        /// the loaded list. Nothing is saved here; codes become seen only when a later Save runs
        /// GetJsonData.
        /// </summary>
        public void UserLoginCheckNewSpecialDungeonState()
        {
            if (!Player.Instance.IsOpenSpecialDungeon())
            {
                return;
            }
            // Only the count of this list is used, to decide whether to show the badge.
            List<long> dungeonGroupCodeList = new List<long>();
            var termDungeonList = Player.Instance.TermDungeonList;
            foreach (var dungeon in termDungeonList)
            {
                dungeon.isNew = true;
                foreach(var code in _specialDungeonList)
                {
                    if(dungeon.dungeonGroupCode == code)
                    {
                        dungeon.isNew = false;
                        break;
                    }
                }
                if(dungeon.isNew)
                {
                    dungeonGroupCodeList.Add(dungeon.dungeonGroupCode);
                }
            }
            var periodDungeonList = Player.Instance.PeriodDungeonList;
            foreach (var dungeon in periodDungeonList)
            {
                dungeon.isNew = true;
                foreach (var code in _specialDungeonList)
                {
                    if (dungeon.dungeonGroupCode == code)
                    {
                        dungeon.isNew = false;
                        break;
                    }
                }
                if(dungeon.isNew)
                {
                    dungeonGroupCodeList.Add(dungeon.dungeonGroupCode);
                }
            }
            if(dungeonGroupCodeList.Count > 0)
            {
                ShowNew(NewTagIconType.SpecialDungeon);
            }
        }

        /// <summary>
        /// Shows the badge when any playing raid id is missing from _raidList. An empty playing
        /// list never shows it. The seen list changes only through UpdateHidingData.
        /// </summary>
        public void UserLoginCheckNewRaidState()
        {
            bool isNew = false;
            var raidList = RaidManager.Instance.RaidPlayingList;
            foreach(var raid in raidList)
            {
                bool hit = false;
                foreach(var raidId in _raidList)
                {
                    if(raid.RaidId == raidId)
                    {
                        hit = true;
                        break;
                    }
                }
                if(hit == false)
                {
                    isNew = true;
                    break;
                }
            }

            if(isNew)
            {
                ShowNew(NewTagIconType.RaidDungeon);
            }
        }
    }
}
