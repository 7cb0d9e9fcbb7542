using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
    /// <summary>
    /// Holds one language entry, a key and its text, read from a JSON row. The ProtoInclude tag 11
    /// lets protobuf serialize SpecLangSkillInfo rows through this base type, so 11 cannot also be
    /// used as a ProtoMember tag here; the subclass numbers its own members from 4 upward.
    /// </summary>
    [Serializable, ProtoContract, 
     ProtoInclude(11, typeof(SpecLangSkillInfo))]
    public class SpecLangInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string key;
        [ProtoMember(3)]
        public string text;

        /// <summary>
        /// Sets noCode for these rows. Parse instead requires the "k" field and rejects the row
        /// without it.
        /// </summary>
        public SpecLangInfo()
        {
            Category = StaticDataCategory.langInfo;
            DataType = StaticDataType.langInfo;

            noCode = true;
        }

        /// <summary>
        /// The outcome depends only on the "k" field: a missing key returns false, and anything
        /// else returns true after the text is normalized below.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            bool ret = base.Parse(obj);

            key = CorgiJson.ParseString (obj, "k");

            // "t" is read only when present. When it is absent, text is given the placeholder
            // below rather than failing the row.
            if (CorgiJson.IsValid (obj, "t")) {
                text = CorgiJson.ParseString (obj, "t");
            }
            
            // A row without a key is rejected. SpecLangSkillInfo.Parse relies on this false to
            // stop before it touches text.
            if (key == null) {
                return false;
            }
            // A missing text is not an error. The row keeps its key with the fixed "invalid lang
            // data" text, which then goes through the slash and newline rules below.
            if (text == null) {
                text = "invalid lang data";
            }

            // Keys starting with "ConfigUrl" keep their text exactly as written. Every other entry
            // loses each "/" and has each two-character backslash-n sequence turned into a real
            // line break. For example, the characters A/B\nC become AB, a line break, then C.
            if (!key.StartsWith ("ConfigUrl")) {
                text = text.Replace ("/", "");                
                text = text.Replace ("\\n", "\n");                
            }

            return true;
        }
    }

    /// <summary>
    /// Language entry for skill text. It adds up to two stat types, each with three numeric values,
    /// and substitutes numeric parameters into the text. Its members use tags 4 to 7 because 2 and
    /// 3 belong to the base.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecLangSkillInfo : SpecLangInfo
    {
        /// <summary>
        /// statType0/p0 and statType1/p1 are filled as pairs. When the row has no usable "p0" or
        /// "p1", the stat type stays AttackPower and the list stays null, so test the list, not the
        /// stat type, to see whether the pair was given.
        /// </summary>
        [ProtoMember(4)]
        public StatType statType0 = StatType.AttackPower;
        [ProtoMember(5)]
        public List<double> p0 = null;
        [ProtoMember(6)]
        public StatType statType1 = StatType.AttackPower;
        [ProtoMember(7)]
        public List<double> p1 = null;
        
        public SpecLangSkillInfo()
        {
            Category = StaticDataCategory.langInfo;
            DataType = StaticDataType.langSkillInfo;
        }
        
        /// <summary>
        /// Builds on the base result: if the key was missing, nothing else is parsed. Otherwise
        /// text is non-null here, because the base substitutes a placeholder for missing text, so
        /// the Replace calls below never receive null.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            bool ret = base.Parse(obj);
            if (ret == false)
            {
                return false;
            }
            
            //add color code
            text = text.Replace("[G]","[71B627]");   
            // Together with the line above, each exact, case-sensitive [G] or [R] tag is swapped
            // for its bracketed code. Other bracketed text is left alone.
            text = text.Replace("[R]","[D94E34]");   
            
            // "p0" names the stat as an enum string. When it is present, the three values are read
            // from "p0_0", "p0_1" and "p0_2" in that order and become p0[0], p0[1] and p0[2].
            if (CorgiJson.IsValid(obj, "p0"))
            {
                string statText = CorgiJson.ParseString(obj, "p0");
                if (statText != null)
                {
                    statType0 = (StatType)CorgiSpecHelper.ParseEnum(typeof(StatType), statText);
                    p0 = new List<double>();
                    p0.Add(CorgiJson.ParseDouble(obj, "p0_0"));
                    p0.Add(CorgiJson.ParseDouble(obj, "p0_1"));
                    p0.Add(CorgiJson.ParseDouble(obj, "p0_2"));
                }
            }
            // Same layout for the second pair, read from "p1" and "p1_0" to "p1_2". It is handled
            // independently of whether the first pair was present.
            if (CorgiJson.IsValid(obj, "p1"))
            {
                string statText = CorgiJson.ParseString(obj, "p1");
                if (statText != null)
                {
                    statType1 = (StatType)CorgiSpecHelper.ParseEnum(typeof(StatType), statText);
                    p1 = new List<double>();
                    p1.Add(CorgiJson.ParseDouble(obj, "p1_0"));
                    p1.Add(CorgiJson.ParseDouble(obj, "p1_1"));
                    p1.Add(CorgiJson.ParseDouble(obj, "p1_2"));
                }
            }

            // The whole substitution is gated on "param0" being a valid int, so param1 to param3
            // are not applied when param0 is absent. Each placeholder is replaced only for a value
            // above zero. For example, "Deal param0% to param1 foes" with param0 150 and param1 0
            // becomes "Deal 150% to param1 foes".
            if (CorgiJson.IsValidInt(obj, "param0"))
            {
                double param0 = CorgiJson.ParseDouble(obj, "param0");
                double param1 = CorgiJson.ParseDouble(obj, "param1");
                double param2 = CorgiJson.ParseDouble(obj, "param2");
                double param3 = CorgiJson.ParseDouble(obj, "param3");
                
                // double.ToString() formats with the current culture, so a value such as 1.5 may
                // be written with a comma on some locales.
                if (param0 > 0)
                {
                    text = text.Replace("param0", param0.ToString());
                }
                if (param1 > 0)
                {
                    text = text.Replace("param1", param1.ToString());
                }
                if (param2 > 0)
                {
                    text = text.Replace("param2", param2.ToString());
                }
                if (param3 > 0)
                {
                    text = text.Replace("param3", param3.ToString());
                }
            }

            return true;
        }
    }
    
    /// <summary>
    /// One login reward row, marked noCode. itemCode stays 0 unless the row supplies it.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecLoginReward : StaticSpecData
    {
        [ProtoMember(2)]
        public int count;
        
        [ProtoMember(3)]
        public string icon;
        
        [ProtoMember(4)]
        public LoginRewardType type;
        
        [ProtoMember(5)]
        public long itemCode;
        
        [ProtoMember(6)]
        public int amount;
        
        public SpecLoginReward()
        {
            Category = StaticDataCategory.configInfo;
            DataType = StaticDataType.loginReward;
            noCode = true;
        }
        
        /// <summary>
        /// Reads every field first and then returns base.Parse's result, so the base decides
        /// whether the row is valid. Only itemCode is checked for presence; the other keys take
        /// whatever CorgiJson returns when they are missing.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            count = CorgiJson.ParseInt(obj, "count");
            icon = CorgiJson.ParseString(obj, "icon");
            type = (LoginRewardType)CorgiSpecHelper.ParseEnum(typeof(LoginRewardType), CorgiJson.ParseString(obj, "type"));
            if(CorgiJson.IsValid (obj, "itemCode")) {
                itemCode = CorgiJson.ParseLong(obj, "itemCode");
            }
            amount = CorgiJson.ParseInt(obj, "amount");
            
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// Map row listing dungeon codes in four groups. Each list starts empty but is replaced
    /// wholesale by the parsed array in Parse.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecMapInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string name;

        [ProtoMember(3)]
        public List<long> dungeonGroup = new List<long>();

        [ProtoMember(4)]
        public List<long> heroicDungeon = new List<long>(); // EA-8546 WP 내에서 오타에 대한 해결책 부재로 인한 임시적 이중 변수 처리

        [ProtoMember(5)]
        public List<long> termDungeonGroup = new List<long>();

        [ProtoMember(6)]
        public List<long> periodicDungeonGroup = new List<long>();

        public SpecMapInfo() 
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.mapInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            name = CorgiJson.ParseString(obj, "name");
            dungeonGroup = CorgiJson.ParseArrayLong(obj, "dungeonGroup");
            // The "heroicDungeonGroup" key wins when present; otherwise the same field is read
            // from "heroicDungeon", so either column name fills heroicDungeon. The if and else
            // each cover only the single statement after them.
            if(CorgiJson.IsValid (obj, "heroicDungeonGroup"))
            heroicDungeon = CorgiJson.ParseArrayLong(obj, "heroicDungeonGroup");
            else heroicDungeon = CorgiJson.ParseArrayLong(obj, "heroicDungeon"); //EA-9125 조건문 보완
            termDungeonGroup = CorgiJson.ParseArrayLong(obj, "termDungeonGroup");
            periodicDungeonGroup = CorgiJson.ParseArrayLong(obj, "periodicDungeonGroup");
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// Positions and display settings for a monster formation. The four lists run in parallel and
    /// are indexed by slot; slot i comes from "pos{i}" and "touchPos{i}".
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecMonsterFormationInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string name;

        [ProtoMember(3)]
        public string desc;

        [ProtoMember(4)]
        public int monsterSize;

        // 7 = max monster size
        [ProtoMember(5)]
        public NestedList<float> posList = new NestedList<float>();
        [ProtoMember(6)]
        public List<int> brightnessList = new List<int>();
        [ProtoMember(7)]
        public List<int> scaleList = new List<int>();
        [ProtoMember(8)]
        public NestedList<float> touchPosList = new NestedList<float>();

        public SpecMonsterFormationInfo()
        {
            Category = StaticDataCategory.artInfo;
            DataType = StaticDataType.monsterFormationInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            name = CorgiJson.ParseString(obj, "name");
            desc = CorgiJson.ParseString(obj, "desc");
            // monsterSize is stored as read and does not limit the loop. All seven slots are
            // always created, whatever monsterSize says.
            monsterSize = CorgiJson.ParseInt(obj, "monsterSize");
            int maxMonsterSize = 7;

            // Parse appends to the lists created with the object, so it expects a fresh instance.
            // Parsing twice into the same object would leave fourteen entries per list.
            for (int i = 0; i < maxMonsterSize; i++)
            {
                string key = CorgiString.Format("pos{0}", i);
                List<float> posObj = null;
                if (CorgiJson.IsValid(obj, key))
                {
                    posObj = CorgiJson.ParseArrayFloat(obj, key);
                }

                // A position must have exactly three floats. A missing key, a null result or any
                // other length, such as [1,2], falls back to {0,0,0}, so every slot holds a
                // three-element entry.
                if (posObj == null || posObj.Count != 3)
                {
                    posObj = new List<float>(3) { 0, 0, 0 };
                }
                posList.Add(posObj);
                 
                string touchKey = CorgiString.Format("touchPos{0}", i);
                List<float> touchPos = null;
                if (CorgiJson.IsValid(obj, touchKey))
                {
                    touchPos = CorgiJson.ParseArrayFloat(obj, touchKey);
                }

                if (touchPos == null || touchPos.Count != 3)
                {
                    touchPos = new List<float>(3) { 0, 0, 0 };
                }
                touchPosList.Add(touchPos);

                // Brightness and scale start at 100 for every slot. The optional arrays below
                // override them.
                brightnessList.Add(100);
                scaleList.Add(100);
            }

            // Copies "brightness" over the defaults slot by slot and stops at the shorter list.
            // For example, [80,90] gives 80, 90 and then 100 for the remaining five slots; values
            // beyond the seventh are ignored.
            if (CorgiJson.IsValid(obj, "brightness"))
            {
                List<int> tempList = CorgiJson.ParseArrayInt(obj, "brightness");
                if (tempList != null)
                {
                    for (int i = 0; i < brightnessList.Count; i++)
                    {
                        if (i >= tempList.Count) break;
                        brightnessList[i] = tempList[i];
                    }
                }
            }

            // Same overlay for "scale". Here the loop runs over the parsed array and breaks at
            // seven, so nine values fill only the first seven slots.
            if (CorgiJson.IsValid(obj, "scale"))
            {
                List<int> tempList = CorgiJson.ParseArrayInt(obj, "scale");
                if (tempList != null)
                {
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        if (i >= scaleList.Count) break;
                        scaleList[i] = tempList[i];
                    }
                }
            }
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// Monster preset row linking a list of monster codes to a formation code and a pattern code,
    /// with optional reward set lists.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecMonsterPresetInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public List<long> monsters;

        [ProtoMember(3)]
        public long formationCode;

        [ProtoMember(4)]
        public long patternCode;

        [ProtoMember(5)]
        public List<long> rewardSet; // 기존 Code 값은 RewardSetInfo의 code 값이다.

        [ProtoMember(6)]
        public List<long> eventRewardSet;

        public SpecMonsterPresetInfo() 
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.monsterPresetInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            monsters = CorgiJson.ParseArrayLong(obj, "monsters");
            formationCode = CorgiJson.ParseLong(obj, "formationCode");
            patternCode = CorgiJson.ParseLong(obj, "patternCode");
            // rewardSet and eventRewardSet are read only when their keys exist and otherwise stay
            // null. monsters, by contrast, is read without a check.
            if (CorgiJson.IsValid(obj, "rewardSet"))
                rewardSet = CorgiJson.ParseArrayLong(obj, "rewardSet");
            if (CorgiJson.IsValid(obj, "eventRewardSet"))
                eventRewardSet = CorgiJson.ParseArrayLong(obj, "eventRewardSet");
            return base.Parse(obj);
        }
    }

    
    /// <summary>
    /// Projectile effect settings layered on SpecSkillEffectObjectInfo: orbit curve strings per
    /// axis, a start anchor, a target effect name and repetition.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecProjectileSkillEffectObjectInfo : SpecSkillEffectObjectInfo
    {
        /// <summary>
        /// Every field has a default that Parse keeps unless the row supplies the key: Ease curve,
        /// null curve strings, UnitCenter anchor, and one repeat with zero delay.
        /// </summary>
        [ProtoMember(2)]
        public OrbitCurveType orbitCurveType = Corgi.OrbitCurveType.Ease;

        [ProtoMember(3)]        
        public string orbitCurveX = null;
        public OrbitCurveType OrbitCurveType { get { return orbitCurveType; } }

        
        [ProtoMember(4)]        
        public string orbitCurveY = null;


        [ProtoMember(5)]        
        public string orbitCurveZ = null;

        [ProtoMember(6)]        
        public EffectAnchorType startAnchor = EffectAnchorType.UnitCenter;

        [ProtoMember(7)]        
        public string startAnchorName = null;

        [ProtoMember(8)]        
        public string targetEffectName = null;

        [ProtoMember(9)]        
        public int repeatCount = 1;

        [ProtoMember(10)]        
        public double repeatDelay = 0.0;

        public SpecProjectileSkillEffectObjectInfo()
        {

        }

        /// <summary>
        /// Forwards the data type to the base constructor. The parameterless constructor leaves the
        /// type to whatever the base's own parameterless constructor sets.
        /// </summary>
        public SpecProjectileSkillEffectObjectInfo(StaticDataType type): base(type)
        {
        }

        /// <summary>
        /// The curve strings and repeat settings have read-write accessors, so other code can
        /// change them after parsing. OrbitCurveType and TargetEffectName are read-only.
        /// </summary>
        public string OrbitCurveX
        {
            get
            {
                return orbitCurveX;
            }
            set
            {
                orbitCurveX = value;
            }
        }
        public string OrbitCurveY
        {
            get
            {
                return orbitCurveY;
            }
            set
            {
                orbitCurveY = value;
            }
        }
        public string OrbitCurveZ
        {
            get
            {
                return orbitCurveZ;
            }
            set
            {
                orbitCurveZ = value;
            }
        }

        public string TargetEffectName { get { return targetEffectName; } }

        public int RepeatCount
        {
            get
            {
                return repeatCount;
            }
            set
            {
                repeatCount = value;
            }
        }
        public double RepeatDelay
        {
            get
            {
                return repeatDelay;
            }
            set
            {
                repeatDelay = value;
            }
        }

        /// <summary>
        /// Reads only keys that exist, so a partial row changes just those fields. It then runs the
        /// base parse on the same object and returns its result.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            if (CorgiJson.IsValid(obj, "orbitCurveType"))
            {
                orbitCurveType = (OrbitCurveType)CorgiSpecHelper.ParseEnum(typeof(OrbitCurveType), CorgiJson.ParseString(obj, "orbitCurveType"));
            }
            if (CorgiJson.IsValid(obj, "orbitCurveX"))
            {
                orbitCurveX = CorgiJson.ParseString(obj, "orbitCurveX");
            }
            if (CorgiJson.IsValid(obj, "orbitCurveY"))
            {
                orbitCurveY = CorgiJson.ParseString(obj, "orbitCurveY");
            }
            if (CorgiJson.IsValid(obj, "orbitCurveZ"))
            {
                orbitCurveZ = CorgiJson.ParseString(obj, "orbitCurveZ");
            }
            // startAnchorName is read only when the anchor is CustomInUnit or CustomInAll. For any
            // other anchor, or when "startAnchor" is absent, a "startAnchorName" column is ignored
            // and the name stays null.
            if (CorgiJson.IsValid(obj, "startAnchor"))
            {
                startAnchor = (EffectAnchorType)CorgiSpecHelper.ParseEnum(typeof(EffectAnchorType), CorgiJson.ParseString(obj, "startAnchor"));

                if (startAnchor == EffectAnchorType.CustomInUnit || startAnchor == EffectAnchorType.CustomInAll)
                {
                    if (CorgiJson.IsValid(obj, "startAnchorName"))
                    {
                        startAnchorName = CorgiJson.ParseString(obj, "startAnchorName");
                    }
                } 
            }
            if (CorgiJson.IsValid(obj, "repeatCount"))
            {
                repeatCount = CorgiJson.ParseInt(obj, "repeatCount");
            }
            if (CorgiJson.IsValid(obj, "repeatDelay"))
            {
                repeatDelay = CorgiJson.ParseDouble(obj, "repeatDelay");
            }

            // targetEffectName is checked with IsValidString rather than IsValid, unlike the other
            // keys in this method.
            if (CorgiJson.IsValidString (obj, "targetEffectName")) {
                targetEffectName = CorgiJson.ParseString (obj, "targetEffectName"); 
            }

            return base.Parse(obj);
        }
    }

    
    /// <summary>
    /// Raid dungeon row. Every key is guarded, so a missing column leaves its field at the default
    /// of 0 or null instead of overwriting it.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecRaidDungeonInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string name;

        [ProtoMember(3)]
        public string bossIcon;

        [ProtoMember(4)]
        public List<long> stageCode = null;

        [ProtoMember(5)]
        public long rewardCode;

        [ProtoMember(6)]
        public int stamina;

        [ProtoMember(7)]
        public long triggerItemCode;

        [ProtoMember(8)]
        public int reqLevel;

        [ProtoMember(9)]
        public int reqItemLevel;

        [ProtoMember(10)]
        public int maxUserCount;

        [ProtoMember(11)]
        public int durationTime;

        [ProtoMember(12)]
        public int rewardDamagePercent;

        [ProtoMember(13)]
        public int reqPersonnel;

        [ProtoMember(14)]
        public int reqCS;
        
        [ProtoMember(15)]
        public int rankingPoint;

        [ProtoMember(16)]
        public string raidType;

        [ProtoMember(17)]
        public long soulStoneCode;

        public SpecRaidDungeonInfo()
        {
            Category = StaticDataCategory.raidInfo;
            DataType = StaticDataType.raidDungeonInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            // The code is read here directly into the base's code field before base.Parse runs.
            // Name looks up its strings by this code.
            if (CorgiJson.IsValidLong(obj, "code")) this.code = CorgiJson.ParseLong(obj, "code"); 
            if (CorgiJson.IsValidString (obj, "name")) this.name = CorgiJson.ParseString (obj, "name"); 

            // A single "stage" value takes precedence and is wrapped in a one-element list. Only
            // without it is the "stages" array used, and with neither, stageCode stays null.
            // Example: stage 3001 gives stageCode [3001].
            if (CorgiJson.IsValidLong (obj, "stage")) {
                this.stageCode = new List <long> ();
                this.stageCode.Add (CorgiJson.ParseLong (obj, "stage"));
            } else {
                if (CorgiJson.IsValid (obj, "stages")) {
                    this.stageCode = CorgiJson.ParseArrayLong (obj, "stages"); 
                }
            }

            // Column names differ from the field names: "raidIcon" fills bossIcon and "rewardSet"
            // fills rewardCode. rewardSet is read as an int and widened to long.
            if (CorgiJson.IsValidString (obj, "raidIcon")) this.bossIcon = CorgiJson.ParseString (obj, "raidIcon");
            if(CorgiJson.IsValidInt(obj, "rewardSet")) this.rewardCode = CorgiJson.ParseInt(obj, "rewardSet"); 

            if(CorgiJson.IsValidInt(obj, "stamina")) this.stamina = CorgiJson.ParseInt(obj, "stamina"); 
            if(CorgiJson.IsValidLong(obj, "triggerItemCode")) this.triggerItemCode = CorgiJson.ParseLong(obj, "triggerItemCode"); 
            if(CorgiJson.IsValidInt(obj, "reqLevel")) this.reqLevel = CorgiJson.ParseInt(obj, "reqLevel"); 
            if(CorgiJson.IsValidInt(obj, "reqItemLevel")) this.reqItemLevel = CorgiJson.ParseInt(obj, "reqItemLevel"); 
            if(CorgiJson.IsValidInt(obj, "maxUserCount")) this.maxUserCount = CorgiJson.ParseInt(obj, "maxUserCount"); 
            if(CorgiJson.IsValidInt(obj, "durationTime")) this.durationTime = CorgiJson.ParseInt(obj, "durationTime"); 
            if(CorgiJson.IsValidInt(obj, "rewardDamagePercent")) this.rewardDamagePercent = CorgiJson.ParseInt(obj, "rewardDamagePercent"); 
            if(CorgiJson.IsValidInt(obj, "reqPersonnel")) this.reqPersonnel = CorgiJson.ParseInt(obj, "reqPersonnel"); 
            if(CorgiJson.IsValidInt(obj, "reqCS")) this.reqCS = CorgiJson.ParseInt(obj, "reqCS"); 
            if(CorgiJson.IsValidInt(obj, "rankingPoint")) this.rankingPoint = CorgiJson.ParseInt(obj, "rankingPoint");
            if (CorgiJson.IsValidString(obj, "raidType"))
            {
                raidType = CorgiJson.ParseString(obj, "raidType");
            }
            if(CorgiJson.IsValidLong(obj, "soulStoneCode")) this.soulStoneCode = CorgiJson.ParseLong(obj, "soulStoneCode");
            
            return base.Parse(obj);
        }

        /// <summary>
        /// Tries the raidDungeonInfo string table first, then bossRaidDungeonInfo under the same
        /// code. Only when both return null does it give the fixed "Invalid Dungeon Name" text.
        /// </summary>
        public string Name { get {
                // 현재 dungeon Raid name은 Raid와 BossRaid로 분리되어 있게 됨.
                String name = stringTable.GetString(LangStringType.raidDungeonInfo, "name", code);

                if (name == null)
                    name = stringTable.GetString(LangStringType.bossRaidDungeonInfo, "name", code);

                if (name != null)
                    return name;
                else
                    return "Invalid Dungeon Name";; }}
    }

    /// <summary>
    /// Ranking reward row with a min/max rank pair and a reward set number. All four columns are
    /// read unconditionally, and the base decides validity.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecRankingRewardInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string rankingRewardSet;

        [ProtoMember(3)]
        public int rankingRangeMin;

        [ProtoMember(4)]
        public int rankingRangeMax;

        [ProtoMember(5)]
        public int rewardSet;

        public SpecRankingRewardInfo() 
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.rankingRewardInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            rankingRewardSet = CorgiJson.ParseString(obj, "rankingRewardSet");
            rankingRangeMin = CorgiJson.ParseInt(obj, "rankingRangeMin");
            rankingRangeMax = CorgiJson.ParseInt(obj, "rankingRangeMax");
            rewardSet = CorgiJson.ParseInt(obj, "rewardSet");
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// Reward bundle holding gold and gem amounts plus code lists. itemList keeps each entry of
    /// "item" as its own inner list.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecRewardSetInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public int gold;
        [ProtoMember(3)]
        public int gem;
        [ProtoMember(4)]
        public NestedList<long> itemList = new NestedList<long>();
        [ProtoMember(5)]
        public List<long> skillList = new List<long>(); 
        [ProtoMember(6)]
        public List<long> equipList = new List<long>();
        [ProtoMember(7)]
        public List<long> ticketList = new List<long>();
        [ProtoMember(8)]
        public List<long> addItem = new List<long>(); 

        public SpecRewardSetInfo() 
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.rewardSetInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            gold = CorgiJson.ParseInt(obj, "gold");
            gem = CorgiJson.ParseInt(obj, "gem");

            // Each element of "item" must itself be an array; nulls and scalars are skipped. For
            // example, [[11,2],7,[12]] yields itemList [[11,2],[12]]. Entries are appended to the
            // list made with the object, so a second Parse on the same instance adds to it.
            var itemArray = CorgiJson.ParseArray(obj, "item");
            foreach (var item in itemArray)
            {
                if (item == null) continue;
                if (item.type != JSONObject.Type.ARRAY) continue;

                var itemCode = CorgiJson.ParseArrayLong(item);
                itemList.Add(itemCode);
            }

            // The skill, equip and ticket lists are replaced by whatever the parser returns for
            // their keys. addItem keeps its empty list when its key is absent.
            skillList = CorgiJson.ParseArrayLong(obj, "skill"); 
            equipList = CorgiJson.ParseArrayLong(obj, "equip");
            ticketList = CorgiJson.ParseArrayLong(obj, "ticket");
            if (CorgiJson.IsValid(obj, "addItem")) addItem = CorgiJson.ParseArrayLong(obj, "addItem");
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// Set row holding four long values keyed set2, set3, set4 and set6, plus a list of slot
    /// strings. Its display names come from the string table.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecSetInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public long set2;

        [ProtoMember(3)]
        public long set3;

        [ProtoMember(4)]
        public long set4;

        [ProtoMember(5)]
        public long set6;

        [ProtoMember(6)] 
        public List<string> setSlot;

        public SpecSetInfo() 
        {
            Category = StaticDataCategory.itemInfo;
            DataType = StaticDataType.setInfo;
        }
        public override bool Parse(JSONObject obj)
        {
            set2 = CorgiJson.ParseLong(obj, "set2");
            set3 = CorgiJson.ParseLong(obj, "set3");
            set4 = CorgiJson.ParseLong(obj, "set4");
            set6 = CorgiJson.ParseLong(obj, "set6");

            setSlot = CorgiJson.ParseArrayString(obj, "setSlot");
            return base.Parse(obj);
        }
        
        /// <summary>
        /// Each name property looks up its own column of the setInfo string table under this set's
        /// Code and returns "Invalid" when the lookup gives null. The five properties differ only
        /// in the column name.
        /// </summary>
        public string name { get { string text = stringTable.GetString(LangStringType.setInfo, "name", Code);
                if (text == null) return "Invalid"; else return text; } }
    
        public string weaponName { get { string text = stringTable.GetString(LangStringType.setInfo, "weaponName", this.Code);
                if (text == null) return "Invalid"; else return text; } }
    
        public string armorName { get { string text = stringTable.GetString(LangStringType.setInfo, "armorName", this.Code);
                if (text == null) return "Invalid"; else return text; } }

        public string cloakName { get { string text = stringTable.GetString(LangStringType.setInfo, "cloakName", this.Code);
                if (text == null) return "Invalid"; else return text; } }

        public string trinketName { get { string text = stringTable.GetString(LangStringType.setInfo, "trinketName", this.Code);
                if (text == null) return "Invalid"; else return text; } }
    }
    
    /// <summary>
    /// 캐릭터 판매 가격표 정보
    /// 영웅 가챠, 황금전승상자를 이용해서 영웅뽑기를 한 경우에 이 정보를 참조해서 영웅 판매 시
    /// 재화의 종류 및 양을 결정합니다.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecShopCharacterPriceInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public int count;

        [ProtoMember(3)]
        public int gemPrice;

        [ProtoMember(4)]
        public int goldPrice;

        public SpecShopCharacterPriceInfo()
        {
            Category = StaticDataCategory.shopInfo;
            DataType = StaticDataType.shopCharacterPriceInfo;
            // code 가 없으므로
            noCode = true;
        }

        /// <summary>
        /// All three columns are read without presence checks, and the base parse's result is
        /// returned.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            count = CorgiJson.ParseInt(obj, "count");
            gemPrice = CorgiJson.ParseInt(obj, "gemPrice");
            goldPrice = CorgiJson.ParseInt(obj, "goldPrice");

            return base.Parse(obj);
        }
    }

    /// <summary>
    /// 캐릭터 판매 정보
    /// 신규 유저가 영웅들의 정체성 확립을 도모하기 위해서 지급하던 캐릭터를 이제는 판매하게 됩니다.
    /// 기존 캐릭터 밸런스에 악영향이 없도록 판매하려 하는 캐릭터 정보를 담고 있습니다.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecShopCharacterSellInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public long sellCharaID;

        public SpecShopCharacterSellInfo()
        {
            Category = StaticDataCategory.shopInfo;
            DataType = StaticDataType.shopCharacterSellInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            // sellCharaID is read with ParseInt and then widened to long, so the source value has
            // to fit in an int.
            sellCharaID = CorgiJson.ParseInt(obj, "sellCharaID");

            return base.Parse(obj);
        }
    }

    /// <summary>
    /// 가챠 아이템 정보
    /// goldenGacha 와 heroSummoning 를 통한 아이템 획득 시 참조하는 테이블입니다.
    /// 테이블 내부에 나열된 아이템 중 random 픽업을 수행 합니다.
    /// 따라서 1개의 행이 1개의 아이템 구분됩니다.
    /// 가챠확률조정 항목의 경우 이 테이블에서 처리합니다.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecShopGachaItemInfo : StaticSpecData
    {
        //환상 효과 아이템 Code
        [ProtoMember(2)]
        public long itemCode;
        //환상 효과 아이템이 어떤 아이템과 연관되어 있는지 (ItemSlot)
        [ProtoMember(3)]
        public string itemType;
        //환상 효과 아이템이 어떤 등급에 해당 하는지 (Item 의 Grade)
        [ProtoMember(4)]
        public int itemGrade;

        /// <summary>
        /// This constructor sets no DataType and leaves it to the base default. The second
        /// constructor lets the caller choose the type, so the same row layout can be tagged with
        /// different table types.
        /// </summary>
        public SpecShopGachaItemInfo()
        {
            Category = StaticDataCategory.shopInfo;

            // 환상 효과, Gold 픽업처럼 code를 입력하지 않기 때문에 noCode
            noCode = true;
        }

        public SpecShopGachaItemInfo(StaticDataType type)
        {
            Category = StaticDataCategory.shopInfo;
            DataType = type;

            // 환상 효과, Gold 픽업처럼 code를 입력하지 않기 때문에 noCode
            noCode = true;
        }

        /// <summary>
        /// All three columns are read unconditionally; itemType is kept as a raw string.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            itemCode = CorgiJson.ParseLong(obj, "itemCode");
            itemType = CorgiJson.ParseString(obj, "itemType");
            itemGrade = CorgiJson.ParseInt(obj, "itemGrade");

            return base.Parse(obj);
        }
    }

    /// <summary>
    /// 가챠를 돌릴 때 사용하는 소비 재화 정보
    ///
    /// 영웅 가챠와 황금 전승 가챠에 사용되고, 이후 인게임에서 재화를 사용하여 아이템을 획득하는 부분에도 사용이 될 수 있습니다.
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecShopGachaPriceInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public string name;
        
        [ProtoMember(3)]
        public int value;
        
        public SpecShopGachaPriceInfo()
        {
            Category = StaticDataCategory.shopInfo;
            DataType = StaticDataType.shopGachaPriceInfo;
            noCode = true;
        }

        /// <summary>
        /// The row has no fixed column name: the first key of the object becomes name, and its
        /// integer value becomes value. For example, {"gem": 300} gives name "gem" and value 300.
        /// With no keys, both stay null and 0; any keys after the first are ignored here.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            if (obj.keys.Count > 0)
            {
                name = obj.keys[0];
                value = CorgiJson.ParseInt(obj, name);
            }
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// 황금 전승 상자 Gold Price
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecShopGoldGachaInfo : StaticSpecData
    {
        [ProtoMember(2)]
        //productType 은 GoldGacha 및 HeroRecruit 양쪽 경제활동에서 사용하는 단위의 종류를 구분하기 위한 컬럼입니다.
        public string productType;

        [ProtoMember(3)]
        public int itemAmount;

        [ProtoMember(4)]
        public int amountModifier;
      
        public SpecShopGoldGachaInfo()
        {
            Category = StaticDataCategory.shopInfo;
            DataType = StaticDataType.shopGoldGachaInfo;
        }

        /// <summary>
        /// Reads productType, itemAmount and amountModifier without presence checks and returns the
        /// base parse result.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            productType = CorgiJson.ParseString(obj, "productType");
            itemAmount = CorgiJson.ParseInt(obj, "itemAmount");
            amountModifier = CorgiJson.ParseInt(obj, "amountModifier");
            
            return base.Parse(obj);
        }
    }

    /// <summary>
    /// 골드 가챠를 돌릴 때 사용하는 소비 재화 정보
    ///
    /// 골드 가챠 기능의 지원 규모에 따라서 계산식을 살짝 변경하고자 테이블을 만들어 놨습니다. 
    /// </summary>
    [Serializable, ProtoContract]
    public class SpecShopGoldPriceInfo : StaticSpecData
    {
        [ProtoMember(2)]
        public int count;

        [ProtoMember(3)]
        public int price;

        public SpecShopGoldPriceInfo()
        {
            Category = StaticDataCategory.shopInfo;
            DataType = StaticDataType.shopGoldPriceInfo;
        }

        /// <summary>
        /// count and price are read without checks, and the base parse decides success.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            count = CorgiJson.ParseInt(obj, "count");
            price = CorgiJson.ParseInt(obj, "price");

            return base.Parse(obj);
        }
    }
}
