using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /// <summary>
    /// Records what the server needs to run a combat again: the party, the random seed and every
    /// input in order. Special inputs use action indexes above the unit actions (0 to 6).
    /// </summary>
    [Serializable]
    public class DungeonReplay
    {
        public const int RAID_END_ACTION_INDEX = 100;
        public const int DUNGEON_STAGE_CLEAR_INDEX = 101;
        public const int DUNGEON_CONTINUE_INDEX = 102;
        public const int GUILD_RAID_JOIN_INDEX = 103;
        /// <summary>
        /// First of a range: switching in bench character i uses CHARACTER_SWITCH_INDEX + i.
        /// </summary>
        public const int CHARACTER_SWITCH_INDEX = 110;

        // Which combats send their replay, read from the configInfo sheet after sign-in.
        public static bool enableSendLog = false;
        public static bool enableSendLogDungeon = false;
        public static bool enableSendLogTermDungeon = false;
        public static bool enableSendLogPeriodicDungeon = false;
        public static bool enableSendLogRaid = false;
        public static bool enableSendLogGuildRaid = false;
        public static bool enableSendLogAbyss = false;

        private int _seed;
        private bool _isStageOver;
        private List<string> _charList = new List<string>();
        private string _partnerId;
        private List<ActionInput> _inputList = new List<ActionInput>();
        private List<JSONObject> _raidEventList = new List<JSONObject>();

        public DungeonReplay()
        {
            _seed = new System.Random().Next();
        }

        public int Seed
        {
            get { return _seed; }
        }

        /// <summary>
        /// Set once the replay has been written, so it is sent only once.
        /// </summary>
        public bool IsStageOver
        {
            get { return _isStageOver; }
        }

        /// <summary>
        /// A config value above 0 turns a flag on; a missing entry (-1) leaves it off.
        /// </summary>
        public static void LoadConfig()
        {
            CorgiStaticData data = CorgiStaticData.Instance;
            enableSendLog = data.GetConfig("enableSendLog") > 0;
            enableSendLogDungeon = data.GetConfig("enableSendLogDungeon") > 0;
            enableSendLogTermDungeon = data.GetConfig("enableSendLogTermDungeon") > 0;
            enableSendLogPeriodicDungeon = data.GetConfig("enableSendLogPeriodicDungeon") > 0;
            enableSendLogRaid = data.GetConfig("enableSendLogRaid") > 0;
            enableSendLogGuildRaid = data.GetConfig("enableSendLogGuildRaid") > 0;
            enableSendLogAbyss = data.GetConfig("enableSendLogAbyss") > 0;
        }

        public void SetEnterDungeonCharacterList(List<string> charList)
        {
            SetEnterDungeonCharacterList(charList, null);
        }

        public void SetEnterDungeonCharacterList(List<string> charList, Partner partner)
        {
            _charList.Clear();
            if (charList != null)
                _charList.AddRange(charList);

            _partnerId = (partner == null) ? null : partner.CharId;
        }

        public void AddInput(ActionInput input)
        {
            if (input != null)
                _inputList.Add(input);
        }

        /// <summary>
        /// Keeps the raid event queue of a raid action reply; other players' actions come from it.
        /// </summary>
        public void OnAddInputByRaidAction(JSONObject response)
        {
            List<JSONObject> eventData = null;
            if (CorgiJson.IsValid(response, "bossRaidQueue"))
                eventData = CorgiJson.ParseArray(response, "bossRaidQueue");
            else if (CorgiJson.IsValid(response, "raidQueue"))
                eventData = CorgiJson.ParseArray(response, "raidQueue");

            if (eventData == null)
                return;

            _raidEventList.AddRange(eventData);
        }

        public JSONObject GetCombatLog(CombatManager manager)
        {
            JSONObject json = new JSONObject();
            json.AddField("seed", manager.CombatRandom.Seed);

            JSONObject charJson = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var id in _charList)
                charJson.AddField(id);
            json.AddField("characters", charJson);

            if (_partnerId != null)
                json.AddField("partner", _partnerId);

            JSONObject inputJson = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var input in _inputList)
                inputJson.Add(input.Serialize());
            json.AddField("inputs", inputJson);

            if (_raidEventList.Count > 0)
            {
                JSONObject eventJson = new JSONObject(JSONObject.Type.ARRAY);
                foreach (var evt in _raidEventList)
                    eventJson.Add(evt);
                json.AddField("raidQueue", eventJson);
            }

            _isStageOver = true;
            return json;
        }
    }
}
