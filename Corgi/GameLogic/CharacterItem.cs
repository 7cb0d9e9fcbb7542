/*
 * Holds one character's runtime state (level and experience, stamina, stat bonuses, equipped gear,
 * skills, relic, soul stone and exploration) built from a server JSON record plus static spec
 * tables. Load(JSONObject) fills these in a fixed order: scalar fields first, then the character
 * spec and level tables, then skills, equipment, relic and soul stone. Friend characters take a
 * separate branch that rebuilds items from embedded JSON instead of looking them up in the
 * player's inventory. Final stat values come from UnitItemStat objects registered in the
 * constructor and refreshed through OnUpdateStat, while GetOrigStat, GetPlusStat and GetEquipStat
 * expose the level-table, bonus and gear parts. Stamina is stored as a last value plus a timestamp
 * and recomputed on every read from configured recharge settings.
 */
using Corgi.Spec;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    //----------------------------------------------------------------
    [Serializable]
    public class CharacterItem : GameObject<SpecCharacterInfo>, IUnitItem
    {
        //----------------------------------------------------------------
        private JSONObject _savedData = null;
        /// <summary>
        /// Cumulative experience across all levels as received. The Exp property subtracts the
        /// previous level's cumulative threshold from it to get progress within the current level.
        /// </summary>
        private int _exp;
        private CharacterGrade _charGrade;
        private int _additionalExp;
        private int _additionalLevel;

        /// <summary>
        /// Stamina at the moment of the last consumption. CurStamina adds time-based recharge on
        /// top of it, and treats -1 as full stamina.
        /// </summary>
        private int _lastStamina;
        /// <summary>
        /// Cap used by CurStamina. It is read from JSON on load and recomputed by UpdateMaxStamina
        /// from the level table, additional level, stamina bonus and VIP bonus.
        /// </summary>
        private int _maxStamina;

        /// <summary>
        /// Flat per-stat bonuses loaded from the "...Plus" JSON fields. GetPlusStat maps StatType
        /// values onto these fields.
        /// </summary>
        private int _hpPlus;
        private int _hpRegenPlus;
        private int _attackPowerPlus;
        private int _armorPlus;
        private int _spellPowerPlus;
        private int _spellResistPlus;

        private int _critRatingPlus;
        private int _luckRatingPlus;

        private int _initiativePlus;
        private int _powerRegenPlus;
        private int _staminaPlus;
        /// <summary>
        /// Backing value for CharacterScore. Its setter also pushes a higher value into the
        /// player's maximum score.
        /// </summary>
        private int _characterScore;

        /// <summary>
        /// Exploration fields. They stay at their defaults unless the JSON carries "exploreId", in
        /// which case UpdateExploreState fills all five together.
        /// </summary>
        private string _exploreId;
        private long _exploreStartTimestamp;
        private long _exploreEndTimestamp;
        private long _exploreDungeonGroupCode;
        private string _exploreDungeonGroupType;

        /// <summary>
        /// Model and portrait lookup code. Load falls back to the character code when the JSON
        /// gives no positive skin code.
        /// </summary>
        private long _skinCode;
        /// <summary>
        /// DateTime mirror of _lastConsumeTimestamp. Both are written together in Load and in the
        /// LastConsumeTimestamp setter so that they stay in sync.
        /// </summary>
        private DateTime _lastConsumeTime;
        private long _lastConsumeTimestamp;
        private RelicItem _relic;
        private SoulStoneItem _soulStone;
        /// <summary>
        /// Parsed from the spec's name string during loading, and used to look up localized names.
        /// </summary>
        private CharacterType _charType;

        // unit ID
        private int _unitIndex = -1; // PVP unit index.

        // Level
        private int _level = 1;
        /// <summary>
        /// Level cap taken from the character spec's level field during loading.
        /// </summary>
        private int _maxLevel = 1;
        /// <summary>
        /// Level table row for the current level. Its exp field is the cumulative experience needed
        /// to finish this level, and it supplies base stats and stamina.
        /// </summary>
        private SpecCharacterLevelInfo _levelInfo;
        /// <summary>
        /// Level table row for level - 1. It stays null at level 1, and then Exp and MaxExp use raw
        /// values. It is only reassigned when the level is above 1.
        /// </summary>
        private SpecCharacterLevelInfo _prevLevelInfo;

        // Skill
        private SkillBookInventory _skillbookInventory = new SkillBookInventory();
        /// <summary>
        /// Three skill slots when filled by Load. Skill0..Skill2 and the SkillId accessors index it
        /// directly.
        /// </summary>
        private List<SkillBook> _skills = new List<SkillBook>();

        // Equip
        private Equip[] _equipList = new Equip[9];

        /// <summary>
        /// Chosen at construction and fixed afterwards. It selects how Load resolves skills,
        /// equipment, relic and soul stone.
        /// </summary>
        private bool _isFriend;

        // Stamina
        private int _staminaRechargeTerm = -1;
        /// <summary>
        /// Like _staminaRechargeTerm, -1 means the config value has not been read yet.
        /// </summary>
        private int _staminaRechargeValue = -1;

        //----------------------------------------------------------------
        private Dictionary<StatType, UnitItemStat> _statMap = new Dictionary<StatType, UnitItemStat>();

        //----------------------------------------------------------------
        public CharacterItem(bool isFriend = false)
        {
            // The friend flag is set before anything else, because Load reads it to choose between
            // inventory lookups and self-contained JSON.
            _isFriend = isFriend;

            // Registers the thirteen stats this character exposes. The two flags map to
            // RegisterStat's canCharEnhance and canEquipStat parameters. Stats not registered
            // here, such as ParryModifier, always read as 0 through GetStat and GetStaticStat.
            RegisterStat(StatType.MaxHP, true, true);
            RegisterStat(StatType.HPRegen, false, true);
            RegisterStat(StatType.Initiative, false, true);
            RegisterStat(StatType.AttackPower, true, true);
            RegisterStat(StatType.Armor, true, true);
            RegisterStat(StatType.SpellPower, true, true);
            RegisterStat(StatType.SpellResist, true, true);
            RegisterStat(StatType.CritRating, true, true);
            RegisterStat(StatType.CritModifier, true, false);
            RegisterStat(StatType.LuckRating, true, true);
            RegisterStat(StatType.MaxPower, false, false);
            RegisterStat(StatType.PowerRegen, false, true);
            RegisterStat(StatType.Dodge, false, false);
        }

        public JSONObject SavedData { get { return _savedData; } }
        public RelicItem RelicItem { get { return _relic; } }
        public SoulStoneItem SoulStone { get { return _soulStone; } }

        /// <summary>
        /// Lazily reads the recharge interval, in minutes, from static config on first access and
        /// caches it. CurStamina multiplies it by 60 * 1000 to get milliseconds.
        /// </summary>
        public int StaminaRechargeTerm { get { if (_staminaRechargeTerm == -1) _staminaRechargeTerm = CorgiStaticData.Instance.GetConfig("staminaRechargeTerm"); return _staminaRechargeTerm; } }
        /// <summary>
        /// Lazily reads and caches the stamina gained per elapsed recharge interval.
        /// </summary>
        public int StaminaRechargeValue { get { if (_staminaRechargeValue == -1) _staminaRechargeValue = CorgiStaticData.Instance.GetConfig("staminaRechargeValue"); return _staminaRechargeValue; } }

        //----------------------------------------------------------------
        public virtual int MaxHP { get { return GetStat(StatType.MaxHP); } }
        public virtual int MaxPower { get { return GetStat(StatType.MaxPower); } }
        public virtual int HPRegen { get { return GetStat(StatType.HPRegen); } }
        public virtual int PowerRegen { get { return GetStat(StatType.PowerRegen); } }
        public virtual int AttackPower { get { return GetStat(StatType.AttackPower); } }
        public virtual int Armor { get { return GetStat(StatType.Armor); } }
        public virtual int SpellPower { get { return GetStat(StatType.SpellPower); } }
        public virtual int SpellResist { get { return GetStat(StatType.SpellResist); } }
        public virtual int Initiative { get { return GetStat(StatType.Initiative); } }
        public virtual int CritRating { get { return GetStat(StatType.CritRating); } }
        /// <summary>
        /// Rating is on a 0..10000 scale, so 2500 gives 0.25.
        /// </summary>
        public virtual float CritProb { get { return (float)GetStat(StatType.CritRating) / 10000F; } } // 크리티컬 확률 (0 ~ 1)
        public virtual int CritModifier { get { return GetStat(StatType.CritModifier); } }
        public virtual int LuckRating { get { return GetStat(StatType.LuckRating); } }
        public virtual float LuckProb { get { return (float)GetStat(StatType.LuckRating) / 10000F; } } // 대박 확률 (0 ~ 1)

        /// <summary>
        /// The _S variants read each UnitItemStat's static value through GetStaticStat instead of
        /// its current value.
        /// </summary>
        public int MaxHP_S { get { return GetStaticStat(StatType.MaxHP); } }
        public int MaxPower_S { get { return GetStaticStat(StatType.MaxPower); } }
        public int HPRegen_S { get { return GetStaticStat(StatType.HPRegen); } }
        public int PowerRegen_S { get { return GetStaticStat(StatType.PowerRegen); } }
        public int AttackPower_S { get { return GetStaticStat(StatType.AttackPower); } }
        public int Armor_S { get { return GetStaticStat(StatType.Armor); } }
        public int SpellPower_S { get { return GetStaticStat(StatType.SpellPower); } }
        public int SpellResist_S { get { return GetStaticStat(StatType.SpellResist); } }
        public int Initiative_S { get { return GetStaticStat(StatType.Initiative); } }
        public int CritRating_S { get { return GetStaticStat(StatType.CritRating); } }
        public int LuckRating_S { get { return GetStaticStat(StatType.LuckRating); } }
        public int DodgeRating_S { get { return GetStaticStat(StatType.Dodge); } }


        /// <summary>
        /// Looks up the localized character name by type. A null lookup returns the placeholder
        /// text instead of null, so callers always get a string.
        /// </summary>
        public static string GetCharName(CharacterType charType)
        {
            string calsName = CorgiStaticStringData.Instance.GetString(LangStringType.characterInfo, "charName", (long)charType);
            if (calsName == null)
            {
                return "john doh"; // Error return
            }
            return calsName;
        }

        /// <summary>
        /// Localized class name keyed by both type and grade, so one character type can show a
        /// different name per grade. A missing entry yields the placeholder text.
        /// </summary>
        public static string GetClassName(CharacterType charType, CharacterGrade charGrade)
        {
            string calsName = CorgiStaticStringData.Instance.GetString(LangStringType.characterInfo, "name", (long)charType, (int)charGrade);
            if (calsName == null)
            {
                return "N/A class"; // Error return
            }
            return calsName;
        }
        public string Name
        {
            get { return GetClassName(_charType, _charGrade); }

        }
        public string NameForLog
        {
            // Wraps the class name in the color tags from CorgiColor for log output.
            get { return CorgiColor.BBC_COLOR_GREEN + Name + CorgiColor.BBC_COLOR_END; }
        }
        public string CharName
        {
            get { return GetCharName(_charType); }

        }
        public string Desc
        {
            get
            {
                return _spec.Story;
            }
        }
        public List<long> PassiveList
        {
            get
            {
                return _spec.characterPassive;
            }
        }
        public List<long> ActivePassiveList
        {
            get
            {
                // Returns the first grade + 1 passive codes. With a grade value of 2 that is the
                // first three. The spec list must hold at least that many entries.
                return _spec.characterPassive.GetRange(0, (int)_charGrade + 1);
            }
        }
        public string PassiveDesc
        {
            get
            {
                // Concatenates the four localized passive lines for indices 0 to 3, each followed
                // by a newline. A missing entry contributes only its newline.
                string unparseTxt = string.Empty;
                for (int i = 0; i < 4; i++)
                {
                    string parseTxt = CorgiStaticStringData.Instance.GetString(LangStringType.characterInfo, "passive", _spec.Code, i);
                    unparseTxt += parseTxt + "\n";
                }
                return unparseTxt;
            }
        }

        public List<string> enhanceableStatStr
        {
            get
            {
                List<string> statList = new List<string>();
                // Builds display labels for each enhanceable stat name in the spec. An entry equal
                // to "hp", compared case-insensitively, replaces the converted key lookup with the
                // "HP" string key.
                foreach (string infoStr in _spec.enhanceableStat)
                {
                    string enhanceStat = CorgiStaticStringData.Instance.GetString(LangStringType.system, CorgiSpecHelper.ConvertEnumString(infoStr));
                    if (infoStr.ToLower() == "hp")
                    {
                        enhanceStat = CorgiStaticStringData.Instance.GetString(LangStringType.system, "HP");
                    }

                    statList.Add(enhanceStat);
                }

                return statList;
            }
        }

        public List<StatType> enhanceableStat
        {
            get
            {
                List<StatType> statList = new List<StatType>();
                // Converts spec stat names to StatType. "hp" in any case maps to MaxHP, and every
                // other name is parsed directly as a StatType member name.
                foreach (string infoStr in _spec.enhanceableStat)
                {
                    if (infoStr.ToLower() == "hp")
                    {
                        statList.Add(StatType.MaxHP);
                    }
                    else
                    {
                        StatType enhanceStat = (StatType)CorgiSpecHelper.ParseEnum(typeof(StatType), infoStr);
                        statList.Add(enhanceStat);
                    }
                }

                return statList;
            }
        }

        // ----------------------------------------------------------
        // Character 별로 고정된 정보 (디자인상 정해진 정보)
        // refactoring(): 캐릭터 코드가 증가할 수 있음을 가정해서 만든 변수
        public CharacterType CharType
        {
            get { return _charType; }
            set { _charType = value; }
        }

        // ----------------------------------------------------------
        // Getter & Setter
        public string PortraitName
        {
            get
            {
                // Tries the skin code first and falls back to the base character code when no
                // model info exists for the skin. It returns null if neither lookup succeeds.
                SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(this._skinCode);
                if (modelInfo == null && this._spec != null)
                {
                    modelInfo = CorgiLogicHelper.GetCharacterModelInfo(this._spec.Code);
                }

                return (modelInfo == null) ? null : modelInfo.portrait;
            }
        }

        public string ModelName
        {
            get
            {
                // Uses the same skin-then-base lookup as PortraitName, but returns the model
                // field.
                SpecCharacterModelInfo modelInfo = CorgiLogicHelper.GetCharacterModelInfo(this._skinCode);
                if (modelInfo == null && this._spec != null)
                {
                    modelInfo = CorgiLogicHelper.GetCharacterModelInfo(this._spec.Code);
                }

                return (modelInfo == null) ? null : modelInfo.model;
            }
        }

        public long SkinCode
        {
            get { return _skinCode; }
            set { _skinCode = value; }
        }

        /// <summary>
        /// Role type comes straight from the loaded spec, so reading it before Load is meaningless.
        /// </summary>
        public CharRoleType CharRoleType { get { return base._spec.type; } }

        public int UnitIndex
        {
            get { return _unitIndex; }
            set { _unitIndex = value; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public int MaxLevel { get { return _maxLevel; } }

        // 누적된 경험치에서 이전 레벨업 까지 소모한 총합을 뺀 경험치
        public int Exp
        {
            // Example: _exp 1500 with a previous level threshold of 1200 gives 300. At level 1
            // there is no previous row, so the raw cumulative value is returned.
            get { if (_prevLevelInfo == null) return this._exp; return this._exp - _prevLevelInfo.exp; }
            set { this._exp = value; }
        }

        // 다음 레벨업까지 필요한 경험치 (현재 레벨업에 필요한 경험치)
        public int MaxExp { get { if (_prevLevelInfo == null) return _levelInfo.exp; return _levelInfo.exp - _prevLevelInfo.exp; } }

        public CharacterGrade CharacterGrade{ get { return this._charGrade; } set { this._charGrade = value; } }
        public int StackedExp { get { return _exp; } }
        /// <summary>
        /// Cumulative counterparts of Exp and MaxExp, with no previous-level subtraction.
        /// </summary>
        public int StackedMaxExp { get { return _levelInfo.exp; } }

        // 다섯별 이상의 캐릭터가 초월해서 얻은 초과 경험치
        public int AdditionalExp { get { return _additionalExp; } set { this._additionalExp = value; } }

        // 다섯별 이상의 캐릭터가 초월해서 얻은 초과 레벨
        public int AdditionalLevel { get { return _additionalLevel; } set { this._additionalLevel = value; } }

        public int CharacterScore
        {
            get { return _characterScore; }
            // Besides storing the score, this raises Player.Instance.MaxCS whenever this character
            // exceeds it. Lowering a score never lowers MaxCS.
            set
            {
                _characterScore = value;
                if (Player.Instance.MaxCS < _characterScore)
                    Player.Instance.MaxCS = _characterScore;
            }
        }

        public string ExploreId { get { return _exploreId; } }
        public long ExploreStartStamp { get { return _exploreStartTimestamp; } }
        public long ExploreEndStamp { get { return _exploreEndTimestamp; } }
        public long ExploreDungeonGroupCode { get { return _exploreDungeonGroupCode; } }
        public string ExploreDungeonGroupType { get { return _exploreDungeonGroupType; } }

        public int PlusHp { get { return _hpPlus; } set { _hpPlus = value; } }
        public int PlusHpRegen { get { return _hpRegenPlus; } set { _hpRegenPlus = value; } }
        public int PlusAttackPower { get { return _attackPowerPlus; } set { _attackPowerPlus = value; } }
        public int PlusArmor { get { return _armorPlus; } set { _armorPlus = value; } }
        public int PlusSpellPower { get { return _spellPowerPlus; } set { _spellPowerPlus = value; } }
        public int PlusSpellResist { get { return _spellResistPlus; } set { _spellResistPlus = value; } }
        public int PlusCritRating { get { return _critRatingPlus; } set { _critRatingPlus = value; } }
        public int PlusLuckRating { get { return _luckRatingPlus; } set { _luckRatingPlus = value; } }
        public int PlusInitiative { get { return _initiativePlus; } set { _initiativePlus = value; } }
        public int PlusPowerRegen { get { return _powerRegenPlus; } set { _powerRegenPlus = value; } }
        public int PlusStamina { get { return _staminaPlus; } set { _staminaPlus = value; } }

        //----------------------------------------------------------------
        public int PlusStat { get { return _hpPlus + _attackPowerPlus + _spellPowerPlus; } }

        /// <summary>
        /// Slot accessors index _equipList by the EquipType value. A slot can be null when nothing
        /// is equipped.
        /// </summary>
        public Equip WeaponItem { get { return _equipList[(int)EquipType.Weapon]; } set { _equipList[(int)EquipType.Weapon] = value; } }
        public Equip ArmorItem { get { return _equipList[(int)EquipType.Armor]; } set { _equipList[(int)EquipType.Armor] = value; } }
        public Equip CloakItem { get { return _equipList[(int)EquipType.Cloak]; } set { _equipList[(int)EquipType.Cloak] = value; } }
        public Equip TrinketItem { get { return _equipList[(int)EquipType.Trinket]; } set { _equipList[(int)EquipType.Trinket] = value; } }
        public Equip HelmetItem { get { return _equipList[(int)EquipType.Helmet]; } set { _equipList[(int)EquipType.Helmet] = value; } }
        public Equip GloveItem { get { return _equipList[(int)EquipType.Glove]; } set { _equipList[(int)EquipType.Glove] = value; } }
        public Equip BootsItem { get { return _equipList[(int)EquipType.Boots]; } set { _equipList[(int)EquipType.Boots] = value; } }
        public Equip HonorFlagItem { get { return _equipList[(int)EquipType.HonorFlag]; } set { _equipList[(int)EquipType.HonorFlag] = value; } }
        
        public EquipItem GetEquipItem(EquipType equipType)
        {
            // Returns null for an empty slot instead of dereferencing it.
            return (_equipList[(int)equipType] != null) ? _equipList[(int)equipType].EquipItem : null;
            // Error:
            // There is one case when _equipList[(int)EquipType.Weapon] == null. That case is when Friend list.
            // Friend char does not have equipped weapon item.
        }

        /// <summary>
        /// Each slot ID accessor returns null for an empty slot. HasEquip relies on that and
        /// rejects a null argument itself.
        /// </summary>
        public string WeaponId { get { return (_equipList[(int)EquipType.Weapon] == null) ? null : _equipList[(int)EquipType.Weapon].Id; } }
        public string ArmorId { get { return (_equipList[(int)EquipType.Armor] == null) ? null : _equipList[(int)EquipType.Armor].Id; } }
        public string CloakId { get { return (_equipList[(int)EquipType.Cloak] == null) ? null : _equipList[(int)EquipType.Cloak].Id; } }
        public string TrinketId { get { return (_equipList[(int)EquipType.Trinket] == null) ? null : _equipList[(int)EquipType.Trinket].Id; } }
        public string HelmetId { get { return (_equipList[(int)EquipType.Helmet] == null) ? null : _equipList[(int)EquipType.Helmet].Id; } }
        public string GloveId { get { return (_equipList[(int)EquipType.Glove] == null) ? null : _equipList[(int)EquipType.Glove].Id; } }
        public string BootsId { get { return (_equipList[(int)EquipType.Boots] == null) ? null : _equipList[(int)EquipType.Boots].Id; } }
        public string FlagId { get { return (_equipList[(int)EquipType.HonorFlag] == null) ? null : _equipList[(int)EquipType.HonorFlag].Id; } }

        public Equip[] EquipList
        {
            get { return _equipList; }
            set { _equipList = value; }
        }

        /// <summary>
        /// These index _skills directly, so they require Load to have filled at least that many
        /// entries.
        /// </summary>
        public SkillBook Skill0 { get { return _skills[0]; } set { _skills[0] = value; } }
        public SkillBook Skill1 { get { return _skills[1]; } set { _skills[1] = value; } }
        public SkillBook Skill2 { get { return _skills[2]; } set { _skills[2] = value; } }
        public List<SkillBook> Skills { get { return _skills; } set { _skills = value; } }
        public string Skill0Id { get { return _skills[0] == null ? null : _skills[0].Id; } }
        public string Skill1Id { get { return _skills[1] == null ? null : _skills[1].Id; } }
        public string Skill2Id { get { return _skills[2] == null ? null : _skills[2].Id; } }
        public SkillBookInventory SkillBooks { get { return _skillbookInventory; } }

        /// <summary>
        /// Example: level stamina 20, additional level 2 and stamina bonus 3 give 25. VIP bonus is
        /// added on top of this in UpdateMaxStamina.
        /// </summary>
        public int MaxOriginStamina { get { return _levelInfo.stamina + _additionalLevel + _staminaPlus; } }

        public int MaxStamina { get { return _maxStamina; } }

        /// <summary>
        /// Write-only. CurStamina and the remaining-time methods read the backing field directly.
        /// </summary>
        public int LastStamina { set { this._lastStamina = value; } }
        public long LastConsumeTimestamp
        {
            get { return this._lastConsumeTimestamp; }
            set
            {
                this._lastConsumeTimestamp = value;
                // Keeps the DateTime copy consistent with the millisecond timestamp for
                // LastConsumeDateTime.
                this._lastConsumeTime = CorgiTime.ConvertToDatetime(this._lastConsumeTimestamp);
            }
        }
        public DateTime LastConsumeDateTime { get { return _lastConsumeTime; } }


        //----------------------------------------------------------------
        // 0 ~ 2
        public SkillBook GetSkillBook(int index) { return (index >= 0 && index <= 2) ? _skills[index] : null; }

        //----------------------------------------------------------------
        public SkillBook FindSkillBook(long skillCode) { return _skillbookInventory.GetSkillBook(skillCode); }

        //----------------------------------------------------------------
        public SkillBook FindSkillBookByBaseSkill(long baseSkillCode) { return _skillbookInventory.GetSkillBookByBaseSkill(baseSkillCode); }

        //----------------------------------------------------------------
        public int GetLearnSkillCount(SkillGradeType skillGrade) { return _skillbookInventory.GetLearnSkillCount(skillGrade); }

        //----------------------------------------------------------------
        // 0 ~ 6
        public Equip GetEquip(int index) { return (index >= 0 && index <= 6) ? _equipList[index] : null; }

        public bool IsEquipped(EquipItem equipItem)
        {
            // Matches by item ID across every slot and skips empty ones.
            foreach (Equip equip in _equipList)
            {
                if (equip == null) continue;

                EquipItem i = equip.EquipItem;

                if (equipItem.Id == i.Id)
                    return true;
            }

            return false;
        }

        //----------------------------------------------------------------
        public int CurStamina
        {
            get
            {
                // -1 is treated as full, so no recharge calculation is done.
                if (_lastStamina == -1)
                {
                    return MaxStamina;
                }

                int rechargeTerm = this.StaminaRechargeTerm;
                int rechargeVal = this.StaminaRechargeValue;

                // Asserts when either config value is still the unread sentinel, then continues
                // with the values it got.
                if (rechargeTerm == -1 || rechargeVal == -1)
                {
                    DebugUtils.Assert(false);
                }

                int curStamina = _lastStamina;

                int rechargedStamina = 0;
                // Recharge only applies once a consumption timestamp is known. With 0 or less, the
                // stored last stamina is returned, capped at MaxStamina.
                if (_lastConsumeTimestamp > 0)
                {
                    // Example: a term of 10 minutes is 600000 ms. An elapsed 1500000 ms makes the
                    // long division give 2 whole terms, and a value of 3 per term adds 6. A last
                    // stamina of 4 then becomes 10, capped by MaxStamina.
                    long term = rechargeTerm * 60 * 1000;
                    long diffTimestamp = CorgiTime.GetUtcNowMillisOffset() - _lastConsumeTimestamp;
                    double diff = diffTimestamp / term;
                    rechargedStamina = (int)Math.Floor(diff) * rechargeVal;
                }

                curStamina = Math.Min(curStamina + rechargedStamina, MaxStamina);

                return curStamina;
            }
        }

        public float GetGradePercent(StatType statType)
        {
            // Returns the grade's percent as a fraction only if the spec lists this stat as
            // passively enhanced and has a percent entry at the grade index. Example: an entry of
            // 15 gives 0.15. Grades past the list or past Grade_End give 0.
            if (_spec.passiveEnhanceStat.Contains(statType) == false)
                return 0.0f;

            if ((int)_charGrade > _spec.passiveEnhanceStatPercent.Count)
                return 0.0f;
            
            if ((int)_charGrade > (int)CharacterGrade.Grade_End)
            {
                return 0.0f;
            }

            if ((int)_charGrade >= _spec.passiveEnhanceStatPercent.Count)
            {
                return 0.0f;
            }

            return _spec.passiveEnhanceStatPercent[(int)_charGrade] / 100f;
        }

        public int GetStaminaRemainTime()
        {
            // Result is in seconds until the next stamina unit arrives.
            int remainSecond = 0;

            int rechargeTerm = this.StaminaRechargeTerm;
            int rechargeVal = this.StaminaRechargeValue;

            long term = rechargeTerm * 60 * 1000;
            // Milliseconds per single stamina point. With a 600000 ms term and a value of 1 it is
            // 600000.
            long termPerOne = term / rechargeVal;
            long diffTimestamp = 0;

            // Below the cap, diffTimestamp becomes the time spent toward the next unit. It is the
            // elapsed time minus the terms already converted into stamina. Example: last 4,
            // elapsed 1500000 ms, current 6 leaves 300000 ms. That gives (600000 - 300000) / 1000
            // = 300 seconds.
            if (CurStamina < MaxStamina)
            {
                diffTimestamp = CorgiTime.GetUtcNowMillisOffset() - this._lastConsumeTimestamp;
                diffTimestamp -= ((CurStamina - this._lastStamina) * term);
            }
            
            // At full stamina diffTimestamp stays 0, so this returns one full per-point interval
            // in seconds.
            remainSecond = (int)(termPerOne - diffTimestamp);
            remainSecond /= 1000;

            return remainSecond;
        }

        public int GetFullStaminaRemainTime()
        {
            int remainSecond = 0;

            // Points still missing. At or above the cap the method returns 0 without computing
            // times.
            int spareSpam = MaxStamina - CurStamina;

            if (spareSpam > 0)
            {
                int rechargeTerm = this.StaminaRechargeTerm;
                int rechargeVal = this.StaminaRechargeValue;

                long term = rechargeTerm * 60 * 1000;
                long termPerOne = term / rechargeVal;

                long diffTimestamp = 0;

                if (CurStamina < MaxStamina)
                {
                    diffTimestamp = CorgiTime.GetUtcNowMillisOffset() - this._lastConsumeTimestamp;
                    diffTimestamp -= ((CurStamina - this._lastStamina) * term);
                }

                // Time for all missing points minus progress already made toward the next one.
                // Example: 14 missing at 600000 ms each, with 300000 ms done, gives 8100000 ms,
                // which is 8100 seconds.
                remainSecond = (int)(termPerOne * spareSpam) - (int)diffTimestamp;
                remainSecond /= 1000;
            }

            return remainSecond;
        }

        /// <summary>
        /// True when the player's flagship character has the same Id. It is false when no flagship
        /// is set.
        /// </summary>
        public bool IsFlagShip { get { return Player.Instance.FlagShipChar == null ? false : string.Compare(this.Id, Player.Instance.FlagShipChar.Id) == 0; } }

        public bool IsFriend { get { return _isFriend; } }
        //----------------------------------------------------------------
        private Equip LoadEquip(JSONObject json, string equipType)
        {
            // Resolves an equipped item by the ID stored under the given slot key in the player's
            // inventory. It returns null for a missing key or an unknown ID.
            Equip equip = null;

            // No equip
            string equipItem = CorgiJson.ParseString(json, equipType);
            if (equipItem != null)
            {
                EquipItem item = Player.Instance.GetEquip(equipItem);

                if (item == null)
                    return null;

                // Loading an item as equipped clears its new flag in the inventory.
                if (item.IsNew)
                    item.IsNew = false;

                // Wraps the inventory item in an Equip owned by this character and loads it from
                // the item's code.
                equip = new Equip(this, item);
                equip.Load(item.Code);
                return equip;
            }
            return null;
        }

        private RelicItem LoadRelic(JSONObject json)
        {
            RelicItem relic = null;

            // Relic is necessary
            string relicuuid = CorgiJson.ParseString(json, "relic");
            // A missing or empty relic ID leaves the result null. Otherwise the relic is taken
            // from the player's inventory, which also yields null when not found.
            if (string.IsNullOrEmpty(relicuuid) == false)
            {
                relic = Player.Instance.GetRelic(relicuuid);

                if (relic == null)
                {
                    return null;
                }
            }

            return relic;
        }

        /// <summary>
        /// Friend relics are not in the local inventory, so a new RelicItem is built from
        /// "relicCode" and "relicLevel". A code of 0 or less, or a failed load, returns null.
        /// </summary>
        private RelicItem LoadFriendRelic(JSONObject json)
        {
            RelicItem relic = null;

            // Relic is necessary
            long relicCode = CorgiJson.ParseLong(json, "relicCode");
            int level = CorgiJson.ParseInt(json, "relicLevel");
            if (relicCode > 0)
            {
                relic = new RelicItem();
                if (relic.Load(relicCode) == false)
                    return null;

                relic.Level = level;
            }

            return relic;
        }

        public Equip SetEquip(EquipItem equipItem, EquipType equipType)
        {
            // Returns null without changes for a null item. Out-of-range slot indices also return
            // null, and nothing is stored.
            if (equipItem == null) return null;

            Equip equip = null;

            int index = (int)equipType;
            if (index >= 0 && index < _equipList.Length)
            {
                // Overwrites any existing Equip in that slot with a new wrapper loaded from the
                // item's code.
                equip = new Equip(this, equipItem);
                equip.Load(equipItem.Code);
                _equipList[index] = equip;
            }

            return equip;
        }

        /// <summary>
        /// Minimal spec-based load used without a server record. It sets the spec, type, level, max
        /// level and level rows. It fails if the code or level row is missing.
        /// </summary>
        public bool Load(long charCode, int level)
        {
            SpecCharacterInfo charInfo = CorgiStaticData.Instance.GetData("characterInfo", charCode) as SpecCharacterInfo;
            if (charInfo == null)
                return false;

            _spec = charInfo;

            _charType = (CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), _spec.name);
            Level = (int)level;
            
            _maxLevel = charInfo.level;

            _levelInfo = CorgiStaticData.Instance.GetData(_spec.name, (long)level) as SpecCharacterLevelInfo;
            if (_levelInfo == null)
                return false;

            if (Level > 1)
            {
                _prevLevelInfo = CorgiStaticData.Instance.GetData(_spec.name, (long)(Level-1)) as SpecCharacterLevelInfo;
            }
            
            // Grade is set to Grade_End on this path. ActivePassiveList and GetGradePercent then
            // see that grade value.
            _charGrade = CharacterGrade.Grade_End;

            return true;
        }

        //----------------------------------------------------------------
        public override bool Load(JSONObject json)
        {
            // Keeps the raw record so LevelUp can write level changes back into it.
            _savedData = json;

            _id = CorgiJson.ParseString(json, "characterId");
            // A record without "characterId" asserts and aborts before any other field is read.
            if (_id == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            // Optional fields keep their current values when absent. The level, experience,
            // additional level and hpPlus values are reset to defaults instead.
            if (CorgiJson.IsValid(json, "characterGrade"))
            {
                _charGrade = (CharacterGrade)CorgiJson.ParseInt(json, "characterGrade");
            }

            if (CorgiJson.IsValid(json, "lastStamina"))
            {
                _lastStamina = CorgiJson.ParseInt(json, "lastStamina");
            }

            if (CorgiJson.IsValid(json, "maxStamina"))
            {
                _maxStamina = CorgiJson.ParseInt(json, "maxStamina");
            }

            if (CorgiJson.IsValid(json, "lastConsumeTimestamp"))
            {
                _lastConsumeTimestamp = CorgiJson.ParseLong(json, "lastConsumeTimestamp");
                _lastConsumeTime = CorgiTime.ConvertToDatetime(_lastConsumeTimestamp);
            }
            
            // Level
            if (CorgiJson.IsValid(json, "level"))
            {
                // Level must be set before the level table lookup further down, which reads Level.
                _level = CorgiJson.ParseInt(json, "level");
            }
            else
            {
                _level = 1;
            }

            if (CorgiJson.IsValid(json, "exp"))
            {
                _exp = CorgiJson.ParseInt(json, "exp");
            }
            else
            {
                _exp = 0;
            }

            if (CorgiJson.IsValid(json, "additionalExp"))
            {
                _additionalExp = CorgiJson.ParseInt(json, "additionalExp");
            }
            else
            {
                _additionalExp = 0;
            }

            if (CorgiJson.IsValid(json, "additionalLevel"))
            {
                _additionalLevel = CorgiJson.ParseInt(json, "additionalLevel");
            }
            else
            {
                _additionalLevel = 0;
            }

            if (CorgiJson.IsValid(json, "hpPlus"))
            {
                _hpPlus = CorgiJson.ParseInt(json, "hpPlus");
            }
            else
            {
                _hpPlus = 0;
            }

            if (CorgiJson.IsValid(json, "hpPlus"))
            {
                _hpPlus = CorgiJson.ParseInt(json, "hpPlus");
            }
            if (CorgiJson.IsValid(json, "hpRegenPlus"))
            {
                _hpRegenPlus = CorgiJson.ParseInt(json, "hpRegenPlus");
            }
            if (CorgiJson.IsValid(json, "attackPowerPlus"))
            {
                _attackPowerPlus = CorgiJson.ParseInt(json, "attackPowerPlus");
            }
            if (CorgiJson.IsValid(json, "armorPlus"))
            {
                _armorPlus = CorgiJson.ParseInt(json, "armorPlus");
            }
            if (CorgiJson.IsValid(json, "spellPowerPlus"))
            {
                _spellPowerPlus = CorgiJson.ParseInt(json, "spellPowerPlus");
            }
            if (CorgiJson.IsValid(json, "spellResistPlus"))
            {
                _spellResistPlus = CorgiJson.ParseInt(json, "spellResistPlus");
            }
            if (CorgiJson.IsValid(json, "critRatingPlus"))
            {
                _critRatingPlus = CorgiJson.ParseInt(json, "critRatingPlus");
            }
            if (CorgiJson.IsValid(json, "luckRatingPlus"))
            {
                _luckRatingPlus = CorgiJson.ParseInt(json, "luckRatingPlus");
            }
            if (CorgiJson.IsValid(json, "initiativePlus"))
            {
                _initiativePlus = CorgiJson.ParseInt(json, "initiativePlus");
            }
            if (CorgiJson.IsValid(json, "powerRegenPlus"))
            {
                _powerRegenPlus = CorgiJson.ParseInt(json, "powerRegenPlus");
            }
            if (CorgiJson.IsValid(json, "staminaPlus"))
            {
                _staminaPlus = CorgiJson.ParseInt(json, "staminaPlus");
            }

            // CharacterInfo
            long charCode = CorgiJson.ParseLong(json, "characterCode");
            // A missing or non-positive character code fails the load after the scalar fields have
            // already been applied.
            if (charCode <= 0)
                return false;

            //장착한 스킨코드가 있으면 해당 스킨코드테이블로 변경함
            if (CorgiJson.IsValidLong(json, "skinCode"))
            {
                _skinCode = CorgiJson.ParseLong(json, "skinCode");
            }

            // When no positive skin code is present, including one left from an earlier load, the
            // character's own code is used so model lookups still resolve.
            if (_skinCode <= 0)
            {
                _skinCode = charCode;
            }

            SpecCharacterInfo info = CorgiStaticData.Instance.GetData("characterInfo", charCode) as SpecCharacterInfo;
            if (info == null)
                return false;

            _spec = info;

            if (_spec != null)
            {
                _maxLevel = _spec.level;
            }
            
            // Type is parsed from the spec's name string, so the spec name must match a
            // CharacterType member.
            _charType = (CharacterType)CorgiSpecHelper.ParseEnum(typeof(CharacterType), _spec.name);

            // The level table is keyed by spec name and level. Level 1 leaves _prevLevelInfo as it
            // was, and higher levels reload it.
            _levelInfo = CorgiStaticData.Instance.GetData(_spec.name, (long)Level) as SpecCharacterLevelInfo;
            if (_levelInfo == null)
                return false;

            if (Level > 1)
            {
                _prevLevelInfo = CorgiStaticData.Instance.GetData(_spec.name, (long)(Level - 1)) as SpecCharacterLevelInfo;
            }

            //Skill
            _skills.Clear();
            // Own characters resolve "skill0" to "skill2" IDs against this character's skill book
            // inventory. A null ID adds a null slot. An ID the inventory does not know adds
            // nothing, so later skills move to lower indices.
            if (_isFriend == false)
            {
                for (int i = 0; i < 3; ++i)
                {
                    string key = "skill" + i;
                    string skillbookId = CorgiJson.ParseString(json, key);
                    if (skillbookId != null)
                    {
                        SkillBook skillbook = _skillbookInventory.GetSkillBook(skillbookId);
                        if (skillbook == null)
                            continue;
                        _skills.Add(skillbook);
                    }
                    else
                    {
                        _skills.Add(null);
                    }
                }
            }
            else
            {
                // Friend characters rebuild each skill from code, level and optional premium
                // fields. A slot counts as present only when its code key holds a non-null JSON
                // value. A SkillBook that fails to load is skipped without a placeholder.
                for (int i = 0; i < 3; ++i)
                {
                    string codekey = "skill" + i + "Code";
                    string levelkey = "skill" + i + "Level";
                    string premiumKey = "skill" + i + "Premium";

                    long codeSkill = CorgiJson.ParseLong(json[codekey]);
                    int levelSkill = CorgiJson.ParseInt(json[levelkey]);

                    int premiumSkill = 0;
                    if (CorgiJson.IsValidInt(json, premiumKey))
                    {
                        premiumSkill = CorgiJson.ParseInt(json[premiumKey]);
                    }

                    JSONObject value = json[codekey];
                    bool hasValue = value != null && value.type != JSONObject.Type.NULL;

                    if (hasValue)
                    {
                        SkillBook skillbook = new SkillBook();
                        if (skillbook.Load(codeSkill, levelSkill, premiumSkill) == false)
                            continue;
                        _skills.Add(skillbook);
                    }
                    else
                    {
                        _skills.Add(null);
                    }
                }
            }

            // Equip
            _equipList[(int)EquipType.Weapon] = null;
            // All slots are cleared first, so any slot missing from this record ends up empty
            // rather than keeping old gear.
            _equipList[(int)EquipType.Armor] = null;
            _equipList[(int)EquipType.Cloak] = null;
            _equipList[(int)EquipType.Trinket] = null;
            _equipList[(int)EquipType.Helmet] = null;
            _equipList[(int)EquipType.Glove] = null;
            _equipList[(int)EquipType.Boots] = null;
            _equipList[(int)EquipType.HonorFlag] = null;

            // Equip
            if (_isFriend == false)
            {
                // Own characters resolve each slot through LoadEquip from the player's inventory,
                // using the lowercase slot keys.
                _equipList[(int)EquipType.Weapon] = LoadEquip(json, "weapon");
                _equipList[(int)EquipType.Armor] = LoadEquip(json, "armor");
                _equipList[(int)EquipType.Cloak] = LoadEquip(json, "cloak");
                _equipList[(int)EquipType.Trinket] = LoadEquip(json, "trinket");
                _equipList[(int)EquipType.Helmet] = LoadEquip(json, "helmet");
                _equipList[(int)EquipType.Glove] = LoadEquip(json, "glove");
                _equipList[(int)EquipType.Boots] = LoadEquip(json, "boots");
                _equipList[(int)EquipType.HonorFlag] = LoadEquip(json, "honorflag");

                // Relic
                _relic = null;
                _relic = LoadRelic(json);

                _soulStone = null;
                // Own soul stone is taken from the player, keyed by the trinket's luxury code and
                // trinket ID. It is only looked up when a trinket with a positive luxury code is
                // equipped.
                if (this.TrinketItem != null && this.TrinketItem.EquipItem.LuxuryCode > 0)
                {
                    _soulStone = Player.Instance.GetEquipedSoulStone(this.TrinketItem.EquipItem.LuxuryCode, this.TrinketId);
                }
            }
            else
            {
                // Friend gear is created from the embedded item JSON through InventoryItemFactory,
                // using the item's "itemType" name. Weapon, armor, cloak and trinket only require
                // a non-null object.
                JSONObject weaponObj = null;
                weaponObj = json["weapon"];
                if (weaponObj != null && weaponObj.type != JSONObject.Type.NULL)
                {
                    InventoryItemType weaponItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(weaponObj, "itemType"));
                    EquipItem equipItemWeapon = InventoryItemFactory.Create(weaponItemType, weaponObj) as EquipItem;
                    _equipList[(int)EquipType.Weapon] = new Equip(this, equipItemWeapon);
                    _equipList[(int)EquipType.Weapon].Load(equipItemWeapon.Code);
                }

                JSONObject armorObj = null;
                armorObj = json["armor"];
                if (armorObj != null && armorObj.type != JSONObject.Type.NULL)
                {
                    InventoryItemType armorItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(armorObj, "itemType"));
                    EquipItem equipItemArmor  = InventoryItemFactory.Create(armorItemType, armorObj) as EquipItem;
                    _equipList[(int)EquipType.Armor] = new Equip(this, equipItemArmor);
                    _equipList[(int)EquipType.Armor].Load(equipItemArmor.Code);
                }

                JSONObject cloakObj = null;
                cloakObj = json["cloak"];
                if (cloakObj != null && cloakObj.type != JSONObject.Type.NULL)
                {
                    InventoryItemType cloakItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(cloakObj, "itemType"));
                    EquipItem equipItemCloak = InventoryItemFactory.Create(cloakItemType, cloakObj) as EquipItem;
                    _equipList[(int)EquipType.Cloak] = new Equip(this, equipItemCloak);
                    _equipList[(int)EquipType.Cloak].Load(equipItemCloak.Code);
                }

                JSONObject trinketObj = null;
                trinketObj = json["trinket"];
                if (trinketObj != null && trinketObj.type != JSONObject.Type.NULL)
                {
                    InventoryItemType trinketItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(trinketObj, "itemType"));
                    EquipItem equipItemTrinket = InventoryItemFactory.Create(trinketItemType, trinketObj) as EquipItem;
                    _equipList[(int)EquipType.Trinket] = new Equip(this, equipItemTrinket);
                    _equipList[(int)EquipType.Trinket].Load(equipItemTrinket.Code);
                }

                JSONObject helmetObj = null;
                helmetObj = json["helmet"];
                // From the helmet slot on, the friend branch also requires a string "itemType"
                // before building the item.
                if (helmetObj != null && helmetObj.type != JSONObject.Type.NULL && CorgiJson.IsValidString(helmetObj, "itemType"))
                {
                    InventoryItemType helmetItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(helmetObj, "itemType"));
                    EquipItem equipItemHelmet = InventoryItemFactory.Create(helmetItemType, helmetObj) as EquipItem;
                    _equipList[(int)EquipType.Helmet] = new Equip(this, equipItemHelmet);
                    _equipList[(int)EquipType.Helmet].Load(equipItemHelmet.Code);
                }
                
                JSONObject gloveObj = null;
                gloveObj = json["glove"];
                if (gloveObj != null && gloveObj.type != JSONObject.Type.NULL && CorgiJson.IsValidString(gloveObj, "itemType"))
                {
                    InventoryItemType gloveItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(gloveObj, "itemType"));
                    EquipItem equipItemGlove = InventoryItemFactory.Create(gloveItemType, gloveObj) as EquipItem;
                    _equipList[(int)EquipType.Glove] = new Equip(this, equipItemGlove);
                    _equipList[(int)EquipType.Glove].Load(equipItemGlove.Code);
                }
                
                JSONObject bootsObj = null;
                bootsObj = json["boots"];
                if (bootsObj != null && bootsObj.type != JSONObject.Type.NULL && CorgiJson.IsValidString(bootsObj, "itemType"))
                {
                    InventoryItemType bootsItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(bootsObj, "itemType"));
                    EquipItem equipItemBoots = InventoryItemFactory.Create(bootsItemType, bootsObj) as EquipItem;
                    _equipList[(int)EquipType.Boots] = new Equip(this, equipItemBoots);
                    _equipList[(int)EquipType.Boots].Load(equipItemBoots.Code);
                }

                JSONObject honorflagObj = null;
                honorflagObj = json["honorflag"];
                if (honorflagObj != null && honorflagObj.type != JSONObject.Type.NULL && CorgiJson.IsValidString(honorflagObj, "itemType"))
                {
                    InventoryItemType honorflagItemType = (InventoryItemType)CorgiSpecHelper.ParseEnum(typeof(InventoryItemType), CorgiJson.ParseString(honorflagObj, "itemType"));
                    EquipItem equipItemHonorflag = InventoryItemFactory.Create(honorflagItemType, honorflagObj) as EquipItem;
                    _equipList[(int)EquipType.HonorFlag] = new Equip(this, equipItemHonorflag);
                    _equipList[(int)EquipType.HonorFlag].Load(equipItemHonorflag.Code);
                }

                // Relic
                _relic = null;
                // Friend relic comes from code and level fields instead of an inventory ID.
                _relic = LoadFriendRelic(json);

                _soulStone = null;
                if (this.TrinketItem != null && this.TrinketItem.EquipItem.LuxuryCode > 0)
                {
                    // Friend soul stone is built locally from the trinket's luxury code and soul
                    // stone level. It stays null if LoadSoulStone fails.
                    SoulStoneItem soulStone = new SoulStoneItem();

                    if (soulStone.LoadSoulStone(this.TrinketItem.EquipItem.LuxuryCode, this.TrinketItem.EquipItem.SoulStoneLevel))
                    {
                        _soulStone = soulStone;
                    }
                }
            }

            // Runs after every slot is filled so binding and per-item updates see the final
            // equipment.
            OnUpdateEquip();

            // 전투력
            if (CorgiJson.IsValid(json, "characterScore"))
            {
                // Goes through the property setter, so loading a high score also raises the
                // player's MaxCS.
                CharacterScore = CorgiJson.ParseInt(json, "characterScore");
            }

            // 탐험
            if (CorgiJson.IsValid(json, "exploreId"))
            {
                // Exploration fields are updated only when "exploreId" is present. Otherwise
                // values from an earlier load remain.
                UpdateExploreState(json);
            }

            return true;
        }

        //----------------------------------------------------------------
        public override bool InitState()
        {
            // Refreshes every registered stat with isCombat false, which gives the out-of-combat
            // values.
            OnUpdateStat(false);
            return true;
        }

        //----------------------------------------------------------------
        public int GetStat(StatType statType)
        {
            // Unregistered stat types return 0 instead of throwing.
            if (_statMap.ContainsKey(statType))
            {
                return _statMap[statType].GetStat();
            }
            return 0;
        }
        //----------------------------------------------------------------
        public int GetStaticStat(StatType statType)
        {
            if (_statMap.ContainsKey(statType))
            {
                return _statMap[statType].GetStaticStat();
            }
            return 0;
        }

        //----------------------------------------------------------------
        public int GetOrigStat(StatType statType)
        {
            // Base values from the current level row. MaxPower is fixed at 100 and CritModifier at
            // 50 regardless of level, and unknown types give 0. It requires a loaded _levelInfo.
            if (statType == StatType.MaxHP)
                return _levelInfo.hp;
            if (statType == StatType.MaxPower)
                return 100;
            if (statType == StatType.HPRegen)
                return _levelInfo.hpRegen;
            if (statType == StatType.Initiative)
                return _levelInfo.initiative;
            if (statType == StatType.AttackPower)
                return _levelInfo.attackPower;
                if (statType == StatType.Armor)
                return _levelInfo.armor;
            if (statType == StatType.SpellPower)
                return _levelInfo.spellPower;
            if (statType == StatType.SpellResist)
                return _levelInfo.spellResist;
            if (statType == StatType.CritRating)
                return _levelInfo.critRating;
            if (statType == StatType.CritModifier)
                return 50;
            if (statType == StatType.LuckRating)
                return _levelInfo.luckRating;
            if (statType == StatType.PowerRegen)
                return _levelInfo.powerRegen;
            if (statType == StatType.Dodge)
                return _levelInfo.dodge;
            if (statType == StatType.ParryModifier)
                return _levelInfo.parryModifier;
            return 0;
        }

        /// <summary>
        /// Maps a stat to its flat bonus field. MaxPower, CritModifier, Dodge and ParryModifier
        /// have no bonus field and give 0. Stamina bonus is only used by MaxOriginStamina.
        /// </summary>
        public int GetPlusStat(StatType statType)
        {
            if (statType == StatType.MaxHP)
                return PlusHp;
            if (statType == StatType.HPRegen)
                return PlusHpRegen;
            if (statType == StatType.Initiative)
                return PlusInitiative;
            if (statType == StatType.AttackPower)
                return PlusAttackPower;
            if (statType == StatType.Armor)
                return PlusArmor;
            if (statType == StatType.SpellPower)
                return PlusSpellPower;
            if (statType == StatType.SpellResist)
                return PlusSpellResist;
            if (statType == StatType.CritRating)
                return PlusCritRating;
            if (statType == StatType.LuckRating)
                return PlusLuckRating;
            if (statType == StatType.PowerRegen)
                return PlusPowerRegen;
            return 0;
        }
        //----------------------------------------------------------------
        public int GetEquipStat(StatType statType)
        {
            // Sums the stat over every non-null Equip in all slots.
            int stat = 0;
            foreach (Equip e in _equipList)
            {
                if (e != null)
                {
                    stat += e.GetStat(statType);
                }
            }
            return stat;
        }

        /// <summary>
        /// Returns the registered stat object itself, or null for stats not registered in the
        /// constructor.
        /// </summary>
        public UnitItemStat GetStatComp(StatType statType)
        {
            if (_statMap.ContainsKey(statType))
            {
                return _statMap[statType];
            }
            return null;
        }

        public CharacterUpgradeCondition GetCharacterUpgradeCondition()
        {
            // Requirements are built for the grade one above the current one.
            CharacterUpgradeCondition data = new CharacterUpgradeCondition(this, _charGrade + 1);
            return data;
        }

        // 스킬을 가지고 있는지
        public bool HasSkill(string Id)
        {
            // A null Id returns false early. Otherwise it would match an empty skill slot, whose
            // ID accessor also returns null.
            return Id == null ? false : (Id == Skill0Id || Id == Skill1Id || Id == Skill2Id);
        }

        // 장비를 가지고 있는지
        public bool HasEquip(string Id)
        {
            // A null Id is rejected for the same reason as in HasSkill, since an empty slot's ID
            // is null.
            return Id == null ? false : (Id == WeaponId || Id == ArmorId || Id == CloakId || Id == TrinketId || Id == HelmetId || Id == GloveId || Id == BootsId || Id == FlagId);
        }

        public bool HasSetEquipItem(EquipType type, long setCode)
        {
            Equip equip = _equipList[(int)type];

            if (equip == null)
                return false;

            // True only when the slot is filled and its item belongs to the given set code.
            if (equip.EquipItem.EquipSetCode == setCode)
                return true;

            return false;
        }

        public bool HasTrinketSetEquipItem(EquipType type, long setCode)
        {
            Equip equip = _equipList[(int)type];

            if (equip == null)
                return false;

            // Unlike HasSetEquipItem, this matches when any entry in the item's random set code
            // list equals the code.
            for (int i = 0; i < equip.EquipItem.SetRandomCodeList.Count; i++)
            {
                if (equip.EquipItem.SetRandomCodeList[i] == setCode)
                    return true;
            }

            return false;
        }

        public void LevelUp(int level, int exp, int additionalLevel, int additionalExp)
        {
            // The caller supplies the new cumulative values. This method does not compute level
            // from experience.
            _level = level;
            _exp = exp;
            _additionalLevel = additionalLevel;
            _additionalExp = additionalExp;

            // Reloads the level rows for the new level. The previous-level row is only refreshed
            // above level 1.
            _levelInfo = CorgiStaticData.Instance.GetData(_spec.name, (long)Level) as SpecCharacterLevelInfo;

            if (Level > 1)
            {
                _prevLevelInfo = CorgiStaticData.Instance.GetData(_spec.name, (long)(Level - 1)) as SpecCharacterLevelInfo;
            }

            // The cap is recomputed from the new level row before stamina is refilled, so the
            // refill uses the new maximum.
            UpdateMaxStamina();
            _lastStamina = MaxStamina;

            if (_savedData != null)
            {
                // Writes level and additional level back into the saved record so SavedData
                // reflects the change. Experience fields are not written back.
                _savedData.SetField("level", new JSONObject(_level));
                _savedData.SetField("additionalLevel", new JSONObject(_additionalLevel));
            }
        }

        public void UpdateMaxStamina()
        {
            int bonusStamina = 0;

            // The VIP stamina bonus applies only when the player has that bonus type and bonus
            // info exists for the VIP tier. Otherwise only the base cap is used.
            if (Player.Instance.HasVipBonus(VipBonusType.MaxStamina))
            {
                SpecVipBonusInfo vipBonus = CorgiLogicHelper.GetVipBonusInfo(Player.Instance.VipType);
                if (vipBonus != null)
                {
                    bonusStamina = vipBonus.staminaBonus;
                }
            }

            _maxStamina = this.MaxOriginStamina + bonusStamina;
        }

        public void UpdateStamina(int lastStamina, long lastConsumeTimestamp)
        {
            this._lastStamina = lastStamina;
            // Uses the property setter so the DateTime copy is updated as well.
            this.LastConsumeTimestamp = lastConsumeTimestamp;
        }

        // 장비가 이 캐릭에 바인딩되었음을 설정
        public bool SetEquipBind(string itemId)
        {
            // Binding goes through the player's inventory item by ID. It returns false when the ID
            // is unknown.
            EquipItem item = Player.Instance.GetEquip(itemId);
            if (item != null)
            {
                item.SetBindCharacter(this._id);
                return true;
            }

            return false;
        }

        // 장비가 이 캐릭에 바인딩 되어있는 상태를 언바인딩 상태로 설정
        public bool SetEquipUnbind(string itemId)
        {
            EquipItem item = Player.Instance.GetEquip(itemId);
            if (item != null)
            {
                // Unbinding sets the bound character to null on the inventory item.
                item.SetBindCharacter(null);
                return true;
            }

            return false;
        }

        // 장비가 이 캐릭에 바인딩 되어있는지 검사
        public bool IsEquipBinding(string itemId)
        {
            EquipItem item = Player.Instance.GetEquip(itemId);
            // True only if the inventory item exists and its binding ID equals this character's
            // ID.
            if (item != null && item.BindingId == _id)
                return true;

            return false;
        }

        //----------------------------------------------------------------
        public void OnUpdateEquip()
        {
            // Visits slot indices 0 to 6 only. For each filled slot it binds the item to this
            // character when its grade is bindable, then lets the item react to being equipped.
            for (int i = 0; i < 7; i++)
            {
                if (_equipList[i] == null)
                    continue;

                SpecEquipGradeInfo equipGradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(_equipList[i].EquipItem.EquipGrade);
                if (equipGradeInfo != null && equipGradeInfo.bindable == true)
                {
                    _equipList[i].EquipItem.SetBindCharacter(this._id);
                }
                _equipList[i].EquipItem.OnUpdateEquip(this);
            }
        }

        public void UpdateExploreState(JSONObject json)
        {
            // Overwrites all five exploration fields at once. Keys missing from the JSON take
            // whatever defaults the CorgiJson parse methods return.
            _exploreId = CorgiJson.ParseString(json, "exploreId");
            _exploreStartTimestamp = CorgiJson.ParseLong(json, "exploreStartTimestamp");
            _exploreEndTimestamp = CorgiJson.ParseLong(json, "exploreEndTimestamp");
            _exploreDungeonGroupCode = CorgiJson.ParseLong(json, "exploreDungeonGroupCode");
            _exploreDungeonGroupType = CorgiJson.ParseString(json, "exploreDungeonGroupType");
        }

        //----------------------------------------------------------------
        public void OnUpdateStat(bool isCombat = true)
        {
            // Forwards the combat flag to every registered stat.
            foreach (KeyValuePair<StatType, UnitItemStat> statPair in _statMap)
            {
                UnitItemStat stat = statPair.Value;
                stat.OnUpdateStat(isCombat);
            }
        }

        //----------------------------------------------------------------
        protected void RegisterStat(StatType statType, bool canCharEnhance, bool canEquipStat)
        {
            // Registering the same stat type twice keeps the first UnitItemStat and ignores the
            // new flags.
            if (_statMap.ContainsKey(statType))
            {
                return;
            }

            // Each stat object receives this character, so it is created with a reference back to
            // its owner.
            UnitItemStat stat = new UnitItemStat(statType, this, canCharEnhance, canEquipStat);
            _statMap.Add(statType, stat);
        }


        public List<long> GetSetSkillList()
        {
            // Collects set effect codes from equipped items. Each set code is counted once, so
            // several pieces of the same set add its effect list only once. Items without a set
            // are skipped.
            List<long> list = new List<long>();
            List<long> setCodeList = new List<long>();
            foreach (Equip equip in this.EquipList)
            {
                if (equip == null || equip.EquipItem == null)
                    continue;

                EquipSet eqiupSet = equip.EquipItem.EquipSet;
                if (eqiupSet == null)
                    continue;

                if (setCodeList.IndexOf(eqiupSet.Code) != -1)
                    continue;

                setCodeList.Add(eqiupSet.Code);
                list.AddRange(eqiupSet.GetSetEffectList());
            }

            return list;
        }
    }
}
