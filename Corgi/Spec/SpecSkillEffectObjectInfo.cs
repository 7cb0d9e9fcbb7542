/*
 * These classes hold static game spec records: each one fills its fields from a JSON object in
 * Parse and is also serialized as a protobuf contract. Constructors set Category and usually
 * DataType before any parsing. Most Parse overrides read their own keys first and then hand off to
 * base.Parse, whose result becomes the return value; a false result from an earlier check stops
 * before that call. SpecSkillEffectObjectInfo is the shared base for skill effect records: its
 * Parse holds the common effect settings, and subclasses such as the attacked and camera variants
 * add their own keys on top. The remaining classes cover broadcast entries, per-level character
 * stats, single-key config values, dungeon backgrounds and dungeon groups.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Corgi.Spec
{
	/// <summary>
	/// The ProtoInclude numbers let a stream written as the base type restore the right subclass.
	/// They share the field number space with this class's own ProtoMember numbers 2 to 19, so new
	/// members or includes must not reuse any number already taken here.
	/// </summary>
	[ProtoContract, ProtoInclude(102, typeof(SpecCameraSkillEffectObjectInfo)),
	 ProtoInclude(103, typeof(SpecGameSpeedSkillEffectObjectInfo)),
	 ProtoInclude(104, typeof(SpecProjectileSkillEffectObjectInfo)),
	 ProtoInclude(105, typeof(SpecStatusSkillEffectObjectInfo)),
	 ProtoInclude(101, typeof(SpecAttackedSkillEffectObjectInfo))]
	[System.Serializable]
	public class SpecSkillEffectObjectInfo : StaticSpecData
	{
		[ProtoMember(2)]
		public EffectType effectType;
		public EffectType EffectType { get { return effectType; } }
		[ProtoMember(3)]
		public string name = null;
		public string Name { get { return name; } }
		[ProtoMember(4)]
		public string effectName = null;
		public string EffectName { get { return effectName; } }

		[ProtoMember(5)]
		public string soundName = null;
		public string SoundName { get { return soundName; } }

		/// <summary>
		/// Parse overwrites these numeric settings only when their key is present, so the
		/// initializer values here are the effective defaults for specs that omit them.
		/// </summary>
		[ProtoMember(6)]
		public double duration = 1.0;

		public double Duration { get { return duration; } set {duration = value;} }

		[ProtoMember(7)]
		public double fadeIn = 0.0;

		public double FadeIn { get { return fadeIn; } set {fadeIn = value;} }

		[ProtoMember(8)]
		public double fadeOut = 0.0;

		public double FadeOut { get { return fadeOut; } set {fadeOut = value;} }

		[ProtoMember(9)]
		public double startDelay = 0.0;

		public double StartDelay { get { return startDelay; } set {startDelay = value;} }

		[ProtoMember(10)]
		public double endDelay = 0.0;

		public double EndDelay { get { return endDelay; } set {endDelay = value;} }

		[ProtoMember(11)]
		public double nodeDelay = 0.0;

		public double NodeDelay { get { return nodeDelay; } set {nodeDelay = value;} }

		[ProtoMember(12)]
		public double speed = 1.0;

		public double Speed { get { return speed; } set {speed = value;} }
		[ProtoMember(13)]
		public List<float> color = null;

		public List<float> Color { get { return color; } set {color = value;} }

		[ProtoMember(14)]
		public List<float> offset = null;

		public List<float> Offset { get { return offset; } set {offset = value;} }

		[ProtoMember(15)]
		public List<float> rotation = null;

		public List<float> Rotation { get { return rotation; } set {rotation = value;} }

		/// <summary>
		/// Scale stays 1.0 unless the JSON gives a strictly positive number.
		/// </summary>
		[ProtoMember(16)]
		public double scale = 1.0;

		public double Scale { get { return scale; } set {scale = value;} }

		[ProtoMember(17)]
		public EffectAnchorType anchor = EffectAnchorType.UnitCenter;

		public EffectAnchorType Anchor { get { return anchor; } set {anchor = value;} }

        /// <summary>
        /// Parse fills this only for the custom anchor types; for any other anchor it stays null
        /// even if the JSON supplies a name.
        /// </summary>
        [ProtoMember(18)]
        public string anchorName = null;

        public string AnchorName { get { return anchorName; } set { anchorName = value; } }

        [ProtoMember(19)]
		public bool useFromTo = false;

        /// <summary>
        /// Returns false only for Camera, GameSpeed, DungeonBGColor and AnimationTrigger, which are
        /// all handled without loading an asset. Every other effect type returns true. Subclasses
        /// may override this to change the rule.
        /// </summary>
        public virtual bool NeedResourceLoad { get {
                switch (effectType) {
                    case EffectType.Camera:
                    case EffectType.GameSpeed:
                    case EffectType.DungeonBGColor:
                    case EffectType.AnimationTrigger:
                        return false;
                    default:
                        return true;
                }
            } }
		
		/// <summary>
		/// DataType is not set here, unlike the overload below.
		/// </summary>
		public SpecSkillEffectObjectInfo()
		{
			Category = StaticDataCategory.skillEffectInfo;
		}

		public SpecSkillEffectObjectInfo(StaticDataType type)
		{
			Category = StaticDataCategory.skillEffectInfo;
			DataType = type;
		}

		/// <summary>
		/// Only effectType and effectName are required; a missing effectType or a null effectName
		/// returns false before base.Parse runs. Fields assigned before that failing check keep
		/// their new values. Every later key is optional and replaces its default only when IsValid
		/// reports it present.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			
			if( CorgiJson.IsValid(obj, "effectType") )
			{
				effectType = (EffectType)CorgiSpecHelper.ParseEnum(typeof(EffectType), CorgiJson.ParseString(obj, "effectType"));
			}
			else
			{
				return false;
			}
			
            // Read without a presence check, so an entry without "name" still parses.
            name = CorgiJson.ParseString(obj, "name");
            
			effectName = CorgiJson.ParseString(obj, "effectName");
			
			// This rejects the whole entry even for effect types whose NeedResourceLoad is false.
			if( effectName == null )
			{
				return false;
			}
			
			if( CorgiJson.IsValid(obj, "soundName") )
			{
                soundName = CorgiJson.ParseString(obj, "soundName");
			}

            if ( CorgiJson.IsValid(obj, "duration") )
			{
                duration = CorgiJson.ParseDouble(obj, "duration");
			}

            if ( CorgiJson.IsValid(obj, "fadeIn") )
			{
                fadeIn = CorgiJson.ParseDouble(obj, "fadeIn");
			}

            if ( CorgiJson.IsValid(obj, "fadeOut") )
			{
                fadeOut = CorgiJson.ParseDouble(obj, "fadeOut");
			}

            if ( CorgiJson.IsValid(obj, "startDelay") )
			{
                startDelay = CorgiJson.ParseDouble(obj, "startDelay");
			}

            if ( CorgiJson.IsValid(obj, "endDelay") )
			{
                endDelay = CorgiJson.ParseDouble(obj, "endDelay");
			}
			
            if ( CorgiJson.IsValid(obj, "nodeDelay") )
			{
                nodeDelay = CorgiJson.ParseDouble(obj, "nodeDelay");
			}

            if ( CorgiJson.IsValid(obj, "speed") )
            {
                speed = CorgiJson.ParseDouble(obj, "speed");
            }

            if ( CorgiJson.IsValid(obj, "color") )
            {
                color = CorgiJson.ParseArrayFloat(obj, "color");
            }

			if( CorgiJson.IsValid(obj, "offset") )
			{
				offset = CorgiJson.ParseArrayFloat(obj, "offset");
			}

			if( CorgiJson.IsValid(obj, "rotation") )
			{
				rotation = CorgiJson.ParseArrayFloat(obj, "rotation");
			}

			if( CorgiJson.IsValid(obj, "scale") )
			{
				// A value of 0 or -2 is ignored here and the previous value is kept, which is 1.0
				// on a fresh object; 0.5 is accepted.
				double scaleDouble = CorgiJson.ParseDouble(obj, "scale");
                if (scaleDouble > 0.0) {
                    scale = scaleDouble;
                }                    
			}
			
            if (CorgiJson.IsValid(obj, "anchor"))
            {
                anchor = (EffectAnchorType)CorgiSpecHelper.ParseEnum(typeof(EffectAnchorType), CorgiJson.ParseString(obj, "anchor"));
                // For example, anchor "UnitCenter" together with an anchorName key leaves
                // anchorName null; only CustomInUnit or CustomInAll read the name.
                if (anchor == EffectAnchorType.CustomInUnit || anchor == EffectAnchorType.CustomInAll) {
                    if (CorgiJson.IsValid(obj, "anchorName"))
			        {
                        anchorName = CorgiJson.ParseString(obj, "anchorName");
                    }
                }
            }			

            // Uses IsValidBool rather than IsValid, so the key is read only when it holds a
            // boolean.
            if (CorgiJson.IsValidBool(obj, "useFromTo"))
            {
				useFromTo = CorgiJson.ParseBool(obj, "useFromTo");
			}

			return base.Parse(obj);
        }
	}

	[System.Serializable]
	[ProtoContract]
	public class SpecAttackedSkillEffectObjectInfo : SpecSkillEffectObjectInfo
	{
		/// <summary>
		/// Number 21 belongs to this subclass's own message, so it does not clash with the base
		/// class numbers.
		/// </summary>
		[ProtoMember(21)]
		public double hitDelay = 0.0;

		public double HitDelay { get { return hitDelay; } set {hitDelay = value;} }

		public SpecAttackedSkillEffectObjectInfo()
		{
		}
		
		public SpecAttackedSkillEffectObjectInfo(StaticDataType type) : base(type)
		{
		}
		
		/// <summary>
		/// hitDelay is assigned before the base checks run, so it is already set even when
		/// base.Parse returns false for a missing effectType.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			if( CorgiJson.IsValid(obj, "hitDelay") )
			{
				hitDelay = CorgiJson.ParseDouble(obj, "hitDelay");
			}
			
			return base.Parse(obj);
		}
	}

    [System.Serializable]
	[ProtoContract]
	public class SpecBroadcastListInfo : StaticSpecData
	{        
		[ProtoMember(2)]
		public string name;        
		[ProtoMember(3)]
		public string icon;        
		[ProtoMember(4)]
		public string desc;
		[ProtoMember(5)]
		public double nextBroadcastDelay;
		[ProtoMember(6)]
		public double duration;

        public SpecBroadcastListInfo() {
			Category = StaticDataCategory.broadcastConfigInfo;
			DataType = StaticDataType.broadcastListInfo;

		}
				
		/// <summary>
		/// Every key is read without a presence check. The JSON keys differ from some field names:
		/// icon comes from "backgroundModel" and nextBroadcastDelay comes from "nextCount".
		/// </summary>
		public override bool Parse(JSONObject obj) {
          
            name = CorgiJson.ParseString(obj, "name");            
            icon = CorgiJson.ParseString(obj, "backgroundModel");
   			desc = CorgiJson.ParseString(obj, "desc");
            nextBroadcastDelay = CorgiJson.ParseDouble(obj, "nextCount");            
            duration = CorgiJson.ParseDouble(obj, "duration");
            
            return base.Parse(obj);
        }
	}

    [System.Serializable]
    [ProtoContract]
    public class SpecCameraSkillEffectObjectInfo : SpecSkillEffectObjectInfo
	{
        [ProtoMember(21)]
        public CameraEffectType cameraEffectType;
        public CameraEffectType CameraEffectType { get { return cameraEffectType; } set { cameraEffectType = value; } }

        [ProtoMember(22)]
        public float effectStrength = 0.0f;
        public float EffectStrength { get { return effectStrength; } set { effectStrength = value; } }

        /// <summary>
        /// Defaults to "linear" when the spec gives no easeFunc.
        /// </summary>
        [ProtoMember(23)]
        public string easeFunc = "linear";
        public string EaseFunc { get { return easeFunc; } set { easeFunc = value; } }

        [ProtoMember(24)]
        public bool rollBack = false;
        public bool RollBack { get { return rollBack; } set { rollBack = value; } }

		public SpecCameraSkillEffectObjectInfo()
        {
		}
		
		public SpecCameraSkillEffectObjectInfo(StaticDataType type) : base(type)
        {
		}
		
		/// <summary>
		/// cameraEffectType is read unconditionally, while the other camera keys are optional. All
		/// of them are set before base.Parse validates the shared effect fields.
		/// </summary>
		public override bool Parse(JSONObject obj)
        {
            cameraEffectType = (CameraEffectType)CorgiSpecHelper.ParseEnum(typeof(CameraEffectType), CorgiJson.ParseString(obj, "cameraEffectType"));
            if (CorgiJson.IsValid(obj, "effectStrength")) {
                effectStrength = (float)CorgiJson.ParseDouble(obj, "effectStrength");
            }
            if (CorgiJson.IsValid(obj, "easeFunc")) {
                easeFunc = CorgiJson.ParseString(obj, "easeFunc");
            }
            if (CorgiJson.IsValid(obj, "rollBack")) {
                rollBack = CorgiJson.ParseBool(obj, "rollBack");
            }
            return base.Parse(obj);
        }
	}


    [System.Serializable]
	[ProtoContract]
	public class SpecCharacterLevelInfo : StaticSpecData
	{		
		[ProtoMember(2)]
		public int level;
		[ProtoMember(3)]
		public int exp;
		[ProtoMember(4)]
		public int attackPower;
		[ProtoMember(5)]
		public int armor;
		[ProtoMember(6)]
		public int spellPower;
		[ProtoMember(7)]
		public int spellResist;
		[ProtoMember(8)]
		public int hp;
		[ProtoMember(9)]
		public int hpRegen;
		[ProtoMember(10)]
		public int stamina;
		[ProtoMember(11)]
		public int critRating;
		[ProtoMember(12)]
		public int luckRating;
		[ProtoMember(13)]
		public int initiative;
		[ProtoMember(14)]
		public int dodge;
		[ProtoMember(15)]
		public int powerRegen;
		[ProtoMember(16)]
		public int parryModifier;

		/// <summary>
		/// The level key is named as CodeKey here; DataType is not set.
		/// </summary>
		public SpecCharacterLevelInfo()
		{
			Category = StaticDataCategory.charInfo;
			CodeKey = "level";
		}

		/// <summary>
		/// Every stat except parryModifier is read without a presence check.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			level = CorgiJson.ParseInt(obj,"level");
			exp = CorgiJson.ParseInt(obj,"exp");
			attackPower = CorgiJson.ParseInt(obj,"attackPower");
			armor = CorgiJson.ParseInt(obj,"armor");
			spellPower = CorgiJson.ParseInt(obj,"spellPower");
			spellResist = CorgiJson.ParseInt(obj,"spellResist");
			hp = CorgiJson.ParseInt(obj,"hp");
			hpRegen = CorgiJson.ParseInt(obj,"hpRegen");
			stamina = CorgiJson.ParseInt(obj,"stamina");
			critRating = CorgiJson.ParseInt(obj,"critRating");
			luckRating = CorgiJson.ParseInt(obj,"luckRating");
			initiative = CorgiJson.ParseInt(obj,"initiative");
			dodge = CorgiJson.ParseInt(obj,"dodge");
			powerRegen = CorgiJson.ParseInt(obj,"powerRegen");
			// parryModifier stays 0 when the key is missing or not an integer.
			if (CorgiJson.IsValidInt(obj, "parryModifier")) parryModifier = CorgiJson.ParseInt(obj, "parryModifier");
			return base.Parse(obj);
		}
	}

    [System.Serializable]
    [ProtoContract]
    public class SpecConfig : StaticSpecData
    {
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public int value;

        /// <summary>
        /// noCode marks these records as having no code key; each JSON object carries one named
        /// value instead.
        /// </summary>
        public SpecConfig()
        {
            Category = StaticDataCategory.configInfo;
            DataType = StaticDataType.configInfo;
            noCode = true;
        }

        /// <summary>
        /// The first key of the object becomes the name and its integer value becomes the value.
        /// For example, {"maxLevel": 60} gives name "maxLevel" and value 60. Any further keys are
        /// ignored, and an empty object leaves both at their defaults.
        /// </summary>
        public override bool Parse(JSONObject obj)
        {
            if (obj.keys.Count > 0) {
                name = obj.keys[0];
                value = CorgiJson.ParseInt(obj, name);
            }
            return base.Parse(obj);
        }
	}

    [System.Serializable]
	[ProtoContract]
	public class SpecConfigCharacterEnhance : StaticSpecData
	{
		[ProtoMember(2)]
		public string m_strKey = "";
		[ProtoMember(3)]
		public long[] m_aValue = null;

		public string strKey
		{ 
			get { return m_strKey; }
		}

		public long[] aValue
		{
			get { return m_aValue; }
		}
		
		public SpecConfigCharacterEnhance()
		{
			Category = StaticDataCategory.configInfo;
			DataType = StaticDataType.configInfo;
			noCode = true;
		}

		/// <summary>
		/// Like SpecConfig, this takes only the first key, but its value is a long array. For
		/// example, {"k": [1, 2, 3]} gives m_strKey "k" and m_aValue {1, 2, 3}. Returns true
		/// without calling base.Parse, so no base parsing runs for this type.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
            if (obj.keys.Count > 0) {
                m_strKey = obj.keys[0];
                m_aValue = CorgiJson.ParseArrayLong(obj, m_strKey).ToArray();
            }
			return true;
		}

	}

    [System.Serializable]
	[ProtoContract]
	public class SpecDungeonBGInfo : StaticSpecData
	{		
		[ProtoMember(2)]
		public string background;
		[ProtoMember(3)]
        public List<int> environmentColor;
        [ProtoMember(4)]
        public string bgm;

		public SpecDungeonBGInfo()
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.dungeonBGInfo;
		}

		/// <summary>
		/// When environmentColor is present it must hold exactly four integers; any other count
		/// asserts and fails the entry. The background music comes from the "soundName" key.
		/// </summary>
		public override bool Parse(JSONObject obj)
        {
			background = CorgiJson.ParseString(obj, "background");
            if (CorgiJson.IsValid(obj, "environmentColor"))
            {
                environmentColor = CorgiJson.ParseArrayInt(obj, "environmentColor");
                if (environmentColor == null || environmentColor.Count != 4) {
                    DebugUtils.Assert(false);
                    return false;
                }
            }

            if (CorgiJson.IsValidString(obj, "soundName")) bgm = CorgiJson.ParseString(obj, "soundName");
			
            return base.Parse(obj);
        }
	}

    [System.Serializable]
	[ProtoContract]
	public class SpecDungeonGroupInfo : StaticSpecData
	{		
		[ProtoMember(2)]
		public List<long> loadingModelCode;
		[ProtoMember(3)]
		public List<long> dungeonCodeList;
		[ProtoMember(4)]
		public int exploreExp;
		[ProtoMember(5)]
		public int exploreGold;
		[ProtoMember(6)]
		public string fileIcon;
		[ProtoMember(7)]
		public string fileRepresent;

        [ProtoMember(8)]
        public List<float> RepresentOffsetPos;

		[ProtoMember(9)]
		public string fileRepresentTexture;
		[ProtoMember(10)]
		public GuerillaType guerillaType;
		[ProtoMember(11)]
		public int mapId;
		[ProtoMember(12)]
		public int dungeonGroupId;
		[ProtoMember(13)]
		public List<long> exploreCode;
		[ProtoMember(14)]
		public string exploreIcon;
		[ProtoMember(15)]
		public long tierDungeonGroupCode;
		[ProtoMember(16)]
		public string rankingReward;
		[ProtoMember(17)]
		public string ranking;

		/// <summary>
		/// Looks the code up in five string tables in a fixed order: dungeonGroupInfo,
		/// termDungeonGroupInfo, periodicDungeonGroup, heroicDungeonGroupInfo and
		/// tierDungeonGroupInfo. The first non-null hit wins, and a placeholder text is returned if
		/// none match.
		/// </summary>
		public string name
		{
			get
			{
				string name = null;

				name = stringTable.GetString(LangStringType.dungeonGroupInfo,"name",code);
				
				if( name == null )
				{
					name = stringTable.GetString(LangStringType.termDungeonGroupInfo,"name",code);
				}
				if( name == null )
				{
					name = stringTable.GetString(LangStringType.periodicDungeonGroup,"name",code);
				}
				if( name == null )
				{
					name = stringTable.GetString(LangStringType.heroicDungeonGroupInfo,"name",code);
				}
				if( name == null )
				{
					name = stringTable.GetString(LangStringType.tierDungeonGroupInfo,"name",code);
				}

				if( name == null )
				{
					return "Invalid DungeonGroup Name";
				}
				
				return name;
			}
		}
		public string ExploreName
		{
			get
			{
				string name = null;

				// For example, code 1001 gives the key "exploreInfo_name_1001", which is tried in
				// the dungeonGroupInfo table first and then in the heroic table.
				string key = string.Format("exploreInfo_name_{0}",this.Code);
				
				name = stringTable.GetString(LangStringType.dungeonGroupInfo,key);
				
				if( name == null )
				{
					name = stringTable.GetString(LangStringType.heroicDungeonGroupInfo,key);
				}
				if( name == null )
				{

					return "Invalid Explore Name";
				}
				
				return name;
			}
		}

		public string ExploreGroupName
		{
			get
			{
				string name = null;
				
				// The code is appended straight after "ExploreDungeon" with no separator, and only
				// the label table is searched.
				string key = string.Format("labelString_ExploreDungeon{0}",this.Code);
				
				name = stringTable.GetString(LangStringType.labelString,key);

				if( name == null )
				{
					return "Invalid Explore Group Name";
				}
				
				return name;
			}
		}

        /// <summary>
        /// A tierDungeonGroupCode of 0, the value left when Parse finds no valid key, means there
        /// is no tier group.
        /// </summary>
        public bool hasTierDungeonGroup { get { return tierDungeonGroupCode != 0; } }
		
		public SpecDungeonGroupInfo()
		{
			Category = StaticDataCategory.dungeonInfo;
			DataType = StaticDataType.dungeonGroupInfo;
		}

		/// <summary>
		/// Which keys are read depends on DataType, so DataType must be set before Parse is called.
		/// The constructor sets dungeonGroupInfo; the term, periodic and heroic branches run only
		/// if DataType is changed beforehand. Keys outside those branches are read for every type.
		/// </summary>
		public override bool Parse(JSONObject obj)
		{
			if( CorgiJson.IsValid(obj, "loadingModelCode") )
			{
				loadingModelCode = CorgiJson.ParseArrayLong(obj,"loadingModelCode");
			}
			if( CorgiJson.IsValid(obj, "dungeon") )
			{
				dungeonCodeList = CorgiJson.ParseArrayLong(obj,"dungeon");
			}
			// Plain and heroic groups both read the explore rewards; other types keep 0.
			if( DataType == StaticDataType.dungeonGroupInfo || DataType == StaticDataType.heroicDungeonGroupInfo )
			{
				if( CorgiJson.IsValidInt(obj, "exploreExp") )
				{
					exploreExp = CorgiJson.ParseInt(obj,"exploreExp");
				}
				if( CorgiJson.IsValidInt(obj, "exploreGold") )
				{
					exploreGold = CorgiJson.ParseInt(obj,"exploreGold");
				}
			}
			if( DataType == StaticDataType.termDungeonGroupInfo )
			{

				if( CorgiJson.IsValidString(obj, "represent") )
				{
					fileRepresent = CorgiJson.ParseString(obj,"represent");
				}
					
				if( CorgiJson.IsValid(obj, "representOffsetPos") )
				{
					RepresentOffsetPos = CorgiJson.ParseArrayFloat(obj, "representOffsetPos");
				}

                if (CorgiJson.IsValidString(obj, "representTexture"))
				{
					fileRepresentTexture = CorgiJson.ParseString(obj,"representTexture");
				}
			}
			if( DataType == StaticDataType.periodicDungeonGroup )
			{
				if( CorgiJson.IsValidString(obj, "icon") )
				{
					fileIcon = CorgiJson.ParseString(obj,"icon");
				}
				if( CorgiJson.IsValidString(obj, "guerillaType") )
				{
					string guerillaTypeString = CorgiJson.ParseString(obj,"guerillaType");
					// Unlike the other enum fields in these classes, this uses System.Enum.Parse,
					// which throws for a name that is not a GuerillaType member instead of
					// returning false.
					guerillaType = (GuerillaType)System.Enum.Parse(typeof(GuerillaType),guerillaTypeString);
				}
			}
			if( CorgiJson.IsValidInt(obj, "mapId") )
			{
				mapId = CorgiJson.ParseInt(obj,"mapId");
			}
			if( CorgiJson.IsValidInt(obj, "dungeonGroupId") )
			{
				dungeonGroupId = CorgiJson.ParseInt(obj,"dungeonGroupId");
			}
			if( CorgiJson.IsValid(obj, "exploreCode") )
			{
				
				exploreCode = CorgiJson.ParseArrayLong(obj,"exploreCode");
			}
			if( CorgiJson.IsValidString(obj, "exploreIcon") )
			{
				exploreIcon = CorgiJson.ParseString(obj,"exploreIcon");
			}
			if( CorgiJson.IsValidLong(obj, "tierDungeonGroupCode") )
			{
				tierDungeonGroupCode = CorgiJson.ParseLong(obj,"tierDungeonGroupCode");
			}

			// These two keys use IsValid rather than IsValidString, unlike the other string keys
			// in this method.
			if( CorgiJson.IsValid(obj, "rankingReward") )
			{
				rankingReward = CorgiJson.ParseString(obj,"rankingReward");
			}

			if( CorgiJson.IsValid(obj, "ranking") )
			{
				ranking = CorgiJson.ParseString(obj,"ranking");
			}

			return base.Parse(obj);
		}
	}


}
