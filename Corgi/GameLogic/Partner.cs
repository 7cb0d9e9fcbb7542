/*
 * Represents another player's character as shown in social lists, built from a server JSON record.
 * Load reads the user fields, then reads one of two shapes. A nested characterInfo object also
 * yields a full CharacterItem and an HMAC-SHA1 hash of that object's text; otherwise the flat
 * character fields come from the record itself. Both paths fill the character spec, level, three
 * skill slots and skin. Properties derive display data from this state: the model name from skin
 * or spec, the last connection time from FriendManager with a fallback, and skill icons from
 * static skill data.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using Corgi.Spec;

namespace Corgi.GameLogic
{
    public class Partner : GameObject<SpecCharacterInfo>, ISocialSortingMember
    {
        public bool isSuggest = false;
        /// <summary>
        /// Stays DateTime.MaxValue unless the record has friendTime.
        /// </summary>
        DateTime _friendtime = DateTime.MaxValue;

        protected string _nickname = null;
        protected string _charId = null;
        protected long _charCode = 0;
        protected int _level = 0;
        protected long _lastDungeonClearTimestamp = 0;
        protected bool _hasPoint = false;

        protected FriendRelationType _relation;

        protected int _titleCode;
        protected CharacterItem _character = null;
        /// <summary>
        /// Load appends three skill codes, in slot order 0 to 2. A code of -1, or any code of 0 or
        /// below, marks an empty slot.
        /// </summary>
        protected List<long> _skills = new List<long>();

        /// <summary>
        /// "default" means the spec's model is used. Load replaces this with the record's skin
        /// value.
        /// </summary>
        protected string _skin = "default";
        protected string _hash = null;



        public Partner()
        {
        }

        public string CharId
        {
            get { return _charId; }
        }

        public string Name //name = _nickname
        {
            get { return _nickname; }
        }

        public CharacterItem Character
        {
            get { return _character; }
        }

        public string Hash
        {
            get { return _hash; }
        }

        public int Level
        {
            get { return _level; }
        }

        public bool HasFp
        {
            get { return _hasPoint; }
        }

        public FriendRelationType Relation
        {
            get { return _relation; }
            set { _relation = value; }
        }

        public long LastDungeonClearTimestamp
        {
            get { return _lastDungeonClearTimestamp; }
        }

        /// <summary>
        /// The literal "default" skin falls back to the spec's modelName; any other skin string is
        /// itself the model name.
        /// </summary>
        public string ModelName
        {
            get
            {
                if (_skin == "default")
                {
                    return _spec.modelName;
                }
                else
                {
                    return _skin;
                }
            }
        }

        public int TitleCode
        {
            get { return _titleCode; }
            set { _titleCode = value; }
        }

        public DateTime FriendTime
        {
            get { return _friendtime; }
        }

        /// <summary>
        /// Prefers the live value from FriendManager, looked up by nickname. For a non-friend it
        /// falls back to the last dungeon clear time, which is 0 when the record lacked it.
        /// </summary>
        public DateTime LastConnectionTime
        {
            get
            {
                Friend friend = FriendManager.Instance.GetFriend(Name);
                if (friend != null)
                {
                    return friend.LastConnectionTime;
                }
                else
                {
                    return CorgiTime.ConvertToDatetime(_lastDungeonClearTimestamp);
                }
            }
        }

        /// <summary>
        /// Returns -1 when no CharacterItem was built, which happens only on the flat-record path
        /// of Load.
        /// </summary>
        public int CharacterScore
        {
            get { return _character != null ? _character.CharacterScore : -1; }
        }

        /// <summary>
        /// Returns 0 in the same case as CharacterScore, when Character is null.
        /// </summary>
        public long CharacterCode
        {
            get { return _character != null ? (long)_character.CharType : 0; }
        }

        /// <summary>
        /// Returns false only when characterInfo is present but cannot be read as an object;
        /// otherwise it returns true. Optional keys keep their defaults when absent.
        /// </summary>
        public override bool Load(JSONObject json)
        {
            _id = CorgiJson.ParseString(json, "userId");
            _nickname = CorgiJson.ParseString(json, "nickname");

            if (CorgiJson.IsValid(json, "friendTime"))
            {
                // DateTime.Parse uses the current culture and throws on an unparseable string, and
                // nothing here catches that.
                _friendtime = DateTime.Parse(CorgiJson.ParseString(json, "friendTime"));
            }
            if (CorgiJson.IsValidBool(json, "hasPoint"))
            {
                _hasPoint = CorgiJson.ParseBool(json, "hasPoint");
            }
            if (CorgiJson.IsValid(json, "lastDungeonClearTimestamp"))
            {
                _lastDungeonClearTimestamp = CorgiJson.ParseLong(json, "lastDungeonClearTimestamp");
            }
            if(CorgiJson.IsValid(json, "characterInfo"))
            {
                JSONObject characterInfo = CorgiJson.ParseObject(json, "characterInfo");
                if(characterInfo == null)
                {
                    return false;
                }
                // The hash covers the object's serialised text, so any change to a field or to the
                // serialisation order changes it.
                string jsonMessage = characterInfo.ToString();
                _hash = Signing(jsonMessage, Partner.SIGNING_KEY);

                _character = new CharacterItem(true);
                _character.InitObject(characterInfo);
                _charId = CorgiJson.ParseString(characterInfo, "characterId");
                _charCode = CorgiJson.ParseLong(characterInfo, "characterCode");
                _spec = (SpecCharacterInfo)CorgiStaticData.Instance.GetData("characterInfo", _charCode);

                _level = CorgiJson.ParseInt(characterInfo, "level");

                // A slot whose key is missing or explicitly null gets -1, which keeps exactly
                // three entries per load so indexes 0 to 2 line up with the skill slots.
                for (int i = 0; i < 3; i++)
                {
                    string keyword = "skill" + i + "Code";
                    if (CorgiJson.IsValid(characterInfo, keyword) && characterInfo[keyword].type != JSONObject.Type.NULL)
                    {
                        _skills.Add(CorgiJson.ParseLong(characterInfo, keyword));
                    }
                    else
                    {
                        _skills.Add(-1);
                    }

                }
                _skin = CorgiJson.ParseString(characterInfo, "skin");
            }
            else
            {
                // Without characterInfo, the same data is read from the top level and no
                // CharacterItem is built, so Character stays null.
                _charId = CorgiJson.ParseString(json, "characterId");
                _charCode = CorgiJson.ParseLong(json, "characterCode");
                _spec = (SpecCharacterInfo)CorgiStaticData.Instance.GetData("characterInfo", _charCode);

                _level = CorgiJson.ParseInt(json, "level");

                // This path parses all three codes directly, without the null check used in the
                // nested branch.
                _skills.Add(CorgiJson.ParseLong(json, "skill0Code"));
                _skills.Add(CorgiJson.ParseLong(json, "skill1Code"));
                _skills.Add(CorgiJson.ParseLong(json, "skill2Code"));
                _skin = CorgiJson.ParseString(json, "skin");
            }

            if (CorgiJson.IsValidInt(json, "titleCode"))
            {
                _titleCode = CorgiJson.ParseInt(json, "titleCode");
            }

            return true;
        }

        /// <summary>
        /// Returns null for an empty slot (code 0 or below) or for a code with no skill spec. An
        /// out-of-range index also trips DebugUtils.Assert before returning null.
        /// </summary>
        public string GetSkillIcon(int index)
        {
            if (index < 0 || index >= _skills.Count)
            {
                DebugUtils.Assert(false);
                return null;
            }

            if (_skills[index] <= 0)
            {
                return null;
            }

            SpecSkillInfo spec = (SpecSkillInfo)CorgiStaticData.Instance.GetData("skillInfo", _skills[index]);
            if (spec == null)
            {
                return null;
            }

            return spec.iconName;
        }

        private static string SIGNING_KEY = "SIGNING_KEY_PLACEHOLDER";
        /// <summary>
        /// Computes HMAC-SHA1 over the UTF-8 bytes of message, keyed by the UTF-8 bytes of secret,
        /// and returns lowercase hex at two characters per byte, so the 20-byte digest becomes 40
        /// characters. A null secret is used as an empty key.
        /// </summary>
        protected string Signing(string message, string secret)
        {
            secret = secret ?? "";
            var encoding = new System.Text.UTF8Encoding();
            byte[] keyByte = encoding.GetBytes(secret);
            byte[] messageBytes = encoding.GetBytes(message);
            using (var hmacsha1 = new HMACSHA1(keyByte))
            {
                byte[] hashmessage = hmacsha1.ComputeHash(messageBytes);
                var sb = new StringBuilder(hashmessage.Length * 2);
                foreach (byte b in hashmessage)
                {
                    sb.AppendFormat("{0:x2}", b);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Runs base cleanup first, then drops the skill codes.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            _skills.Clear();
        }
    }
}
