/*
 * Models one equipment piece: Load(JSONObject) reads its saved state, and Load(long) reads its
 * static definition. The saved state covers rolled stat offsets, enhancement and smelt counts,
 * binding, a jewel or luxury code, three sub-option slots and a trinket set. For season 2,
 * Load(long) also builds main stats from sub-type weights scaled by the enhance table, plus luxury
 * stats. Season 1 stats are the spec base plus the rolled offset, scaled by CalcStat_ForSesson1,
 * while season 2 totals combine GetMainStat_ForSeason2, GetSmeltSubStat and LuxuryStatList in
 * GetStat_ForSeason2. Growth items are scaled by character level through the DoCompenstate
 * methods, and tooltips swap in the bound character when one resolves. Luxury stats and season 2
 * sub-stat values depend on Load(JSONObject) having filled LuxuryCode and SubStatList before
 * Load(long) runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
	/// <summary>
	/// Equipment item built from two sources: the saved per-item state read by Load(JSONObject) and
	/// the static definition read by Load(long). Season 1 items derive stats from the flat spec
	/// fields plus rolled offsets. Every other season derives them from MainStatList, SubStatList
	/// and LuxuryStatList.
	/// </summary>
	public class EquipItem : InventoryItem<Corgi.Spec.SpecEquipInfo>
	{
		/// <summary>
		/// Tags the instance as equipment in the inherited item type field. Every other field keeps
		/// its declared default until one of the two Load overloads runs, so a freshly built item
		/// has no spec, no sets and three empty stat lists.
		/// </summary>
		public EquipItem() {
			_itemType = InventoryItemType.Equip;
		}

        const double PI_div2 = 1.5707963267948966;

        /// <summary>
        /// Season 2 main stats, rebuilt by Load(long) from the sub-type weights times the level's
        /// enhance factor. Each entry holds only the pre-enhancement base. GetMainStat_ForSeason2
        /// adds the enhancement bonus on every read, so changing IntensionCount changes the
        /// reported stat without rebuilding this list.
        /// </summary>
        List<MainStatInfo> MainStatList = new List<MainStatInfo>();
        /// <summary>
        /// Holds the three sub-option slots that Load(JSONObject) creates. Load(long) then sets
        /// each slot's stat value from the smelt table for the item level and slot type, and
        /// GetSmeltSubStat adds the smelt percentages on top when a value is read.
        /// </summary>
        List<SubStatInfo> SubStatList = new List<SubStatInfo>();
        /// <summary>
        /// Flat stats from the luxury table, filled only for season 2 items with a positive
        /// LuxuryCode. GetStat_ForSeason2 adds them after growth compensation, so they are never
        /// reduced by character level.
        /// </summary>
        List<MainStatInfo> LuxuryStatList = new List<MainStatInfo>();

		/// <summary>
		/// Raw saved JSON kept as given. It stays null for an item built only from its definition,
		/// and GetTooltipDesc uses that null to append the random-range note instead of actual
		/// rolled values.
		/// </summary>
		JSONObject _saveData = null;
		/// <summary>
		/// Only the value 1 makes IsBinding true. Any other loaded number, 0 included, reads as
		/// unbound.
		/// </summary>
		private int _bindState = 0;
		/// <summary>
		/// Character id the item is bound to. GetBindCharacter resolves it through the player on
		/// each call, and the tooltips and GetStat_ForSeason2 switch to that character whenever the
		/// lookup succeeds.
		/// </summary>
		string _bindId = null;
		
		/// <summary>
		/// Equipped instance, assigned from outside through the Equip property. Comparison tooltips
		/// read the other item's stat values from it, and the season 1 enhance preview falls back
		/// to its Owner when no character is passed.
		/// </summary>
		Equip _equip = null;
        /// <summary>
        /// _exp is filled from the saved "intensionExp" key and exposed as StackedExp. _curExp is
        /// only changed through the CurExp setter.
        /// </summary>
        private int _curExp = 0;
        private int _exp = 0;
        private int _maxExp = 0;

        /// <summary>
        /// These rolled offsets are added to the matching season 1 spec bases before
        /// CalcStat_ForSesson1 scales them. Each stays 0 unless its saved key is present,
        /// SetStatValue_ForSubStory sets it, or SetCopyRandomStat_ForSeason1 copies it from another
        /// item.
        /// </summary>
        int _hpRnd = 0;
        int _hpRegenRnd = 0;
        int _attackPowerRnd = 0;
        int _armorRnd = 0;
        int _spellPowerRnd = 0;
        int _spellResistRnd = 0;
        int _critRatingRnd = 0;
        int _luckRatingRnd = 0;
        int _initiativeRnd = 0;
        int _powerRegenRnd = 0;
        /// <summary>
        /// Enhancement level, where 0 means unenhanced. Both season formulas read enhance-table row
        /// (level − 1), GetMainStat_ForSeason2 adds a season 2 bonus from it, and the tooltip title
        /// appends "(+n)" once it is positive.
        /// </summary>
        int _intensionCount = 0;
        /// <summary>
        /// Smelt count shown as "n/15" in season 2 tooltips. The season 2 ranking value adds it to
        /// the enhancement level, so 5 enhancements and 3 smelts count as 8 percent steps.
        /// </summary>
        int _smeltCount = 0;
        int _optionResetCount = 0;
        int _smeltResetCount = 0;
        /// <summary>
        /// Load(JSONObject) fills this only when the saved season is 1. The JewelCode setter can
        /// also change it directly.
        /// </summary>
        long _jewelCode = 0;
        long _JewelSkillCode = 0;
        int _soulStoneLevel = 0;
        /// <summary>
        /// Luxury table key, read from the saved "jewelCode" key when the saved season is 2.
        /// Load(long) looks it up to fill LuxuryStatList and _luxuryPassiveList.
        /// </summary>
        long _luxuryCode = 0;
        /// <summary>
        /// Passive skill codes taken from luxury entries whose names contain "passive".
        /// SetLuxuryStatList rebuilds this list together with LuxuryStatList.
        /// </summary>
        List<long> _luxuryPassiveList = new List<long>();
		/// <summary>
		/// Creation time parsed from the saved "ct" string. It is DateTime.MinValue when the key is
		/// absent.
		/// </summary>
		DateTime _ct;
		
		public JSONObject SaveData { get { return _saveData; } }
		/// <summary>
		/// A positive set code means Load(long) has built _equipSet. The set tooltips test this
		/// code before dereferencing the set, so the code and the object must stay in step.
		/// </summary>
		public long EquipSetCode { get { return _spec.setCode; } }
		public int SellingPrice { get { return _spec.sellingPrice; } }
        /// <summary>
        /// Compares the spec's seasonType, unlike Load(JSONObject), which branches on the saved
        /// "season" field when deciding between a jewel code and a luxury code.
        /// </summary>
        public bool IsSeason1 { get { return _spec.seasonType == 1 ? true : false; } } // 시즌1 아이템
        public bool IsSeason2 { get { return _spec.seasonType == 2 ? true : false; } } // 시즌2 아이템

        public int Season { get { return _spec.seasonType; } }

        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds or removes entries changes this
        /// item's season 2 stats and tooltips directly.
        /// </summary>
        public List<MainStatInfo> MainStat { get { return MainStatList; } }
        public List<SubStatInfo> SubStat { get { return SubStatList; } }

        /// <summary>
        /// Returns only the rolled offset, not the total. Types without an offset return 0.
        /// </summary>
        public int GetRandomStatValue(StatType type)
        {
            // Only the ten stat types that carry a rolled offset have a case. Every other type,
            // such as the block and dodge ratios, falls through to 0.
            switch(type)
            {
                case StatType.Armor:
                    return _armorRnd;
                case StatType.AttackPower:
                    return _attackPowerRnd;
                case StatType.CritRating:
                    return _critRatingRnd;
                case StatType.MaxHP:
                    return _hpRnd;
                case StatType.HPRegen:
                    return _hpRegenRnd;
                case StatType.SpellPower:
                    return _spellPowerRnd;
                case StatType.SpellResist:
                    return _spellResistRnd;
                case StatType.LuckRating:
                    return _luckRatingRnd;
                case StatType.Initiative:
                    return _initiativeRnd;
                case StatType.PowerRegen:
                    return _powerRegenRnd;
            }

            return 0;
        } // GetRandomStatValue()

		public override string Name { get { return _spec.name; } }
		public override string IconName { get { return _spec.iconName; } }

		public EquipType EquipType { get { return _spec.equipType; } }
		public EquipSubType EquipSubType { get { return _spec.subType; } }
		public EquipGrade EquipGrade { get { return _spec.equipGrade; } }

		public int EquipLevel { get { return _spec.equipLevel; } }
        /// <summary>
        /// Ceiling used by DoCompenstate_ForSeason2 and GetSmeltSubStat for growth scaling, and
        /// shown as the upper bound in the growth level tooltip. For example, maxLevel 0 with
        /// equipLevel 40 gives 40, while maxLevel 60 gives 60.
        /// </summary>
        public int GrowthMaxLevel {
            get
            {
                // A maxLevel of 0 means "no separate growth ceiling", so the item level is used.
                if (_spec.maxLevel == 0)
                    return _spec.equipLevel;
                return _spec.maxLevel;
            }
        }
		/// <summary>
		/// Built in Load(long) when the spec's setCode is positive. OnUpdateEquip and HaveSetBonus
		/// refresh it against a character before set effects are read.
		/// </summary>
		EquipSet _equipSet = null;
		/// <summary>
		/// Built in Load(JSONObject) from the saved "trinketOpt" code, not from the definition, so
		/// two items sharing a definition can carry different trinket sets.
		/// </summary>
		EquipSet _trinketSet = null;
		long _trinketSetCode = 0;
		public EquipSet EquipSet { get { return _equipSet; } }
		public EquipSet TrinketSet { get { return _trinketSet; } }
		public long TrinketSetCode { get { return _trinketSetCode; } }
		public List<long> SetRandomCodeList { get { return _spec.setRandomCodeList; } }

		/// <summary>
		/// Serves as the tie-breaker in IsBetter when the ranking values are equal, and as the "T"
		/// number in non-season-1 tooltips and set names.
		/// </summary>
		public int EquipTier { get { return _spec.equipTier; } }
		public int EquipSeason { get { return _spec.seasonType; } }
		public int MinCharLevel { get { return _spec.minCharLevel; } }

        public int CurExp { get { return _curExp; } set { _curExp = value; } }
        public int StackedExp { get { return _exp; } }
        public int MaxExp {  get { return _maxExp; } }

		/// <summary>
		/// Exact equality with the table maximum. With no enhance row, EnhanceMaxLevel is 0, so an
		/// unenhanced item reports true.
		/// </summary>
		public bool IsEnhanceLevelMax { get { return _intensionCount == this.EnhanceMaxLevel ? true : false; } }
        public bool IsEnhancePossibleEquipType
        {
            get
            {
                // Crowns and gems are never enhanced. This also hides the smelt line and the
                // "(+n)" smelt counts in tooltips.
                if (this.EquipType != EquipType.Crown && this.EquipType != EquipType.Gem)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Looked up from static data on every read and not cached. IsEnhanceLevelMax compares the
        /// enhancement level against it.
        /// </summary>
        public int EnhanceMaxLevel
        {
            get
            {
                // Keyed by item level. A missing row gives 0.
                Spec.SpecEnchanceStatInfo _enhanceStatInfo = CorgiStaticData.Instance.GetEnhanceStatInfo(this.EquipLevel);
                if (_enhanceStatInfo != null)
                    return _enhanceStatInfo.maxEnchance;

                return 0;
            }
        }
        /// <summary>
        /// These counters have public setters, so enhancement, smelting and reset flows can change
        /// them in place. Stat getters and tooltips read the new values at once, without a reload.
        /// </summary>
        public int OptionResetCount { get { return _optionResetCount; } set { _optionResetCount = value; } }
        public int SmeltResetCount { get { return _smeltResetCount; } set { _smeltResetCount = value; } }
        public int SmeltCount { get { return _smeltCount; } set { _smeltCount = value; } }
        public int IntensionCount { get { return _intensionCount; } set { _intensionCount = value; } }
        public long JewelCode { get { return _jewelCode; } set { _jewelCode = value; } }

        /// <summary>
        /// 소울 스톤 옵션코드 (템에 박힌 옵션 번호)
        /// </summary>
        public long JewelSkillCode { get { return _JewelSkillCode; } set { _JewelSkillCode = value; } }

        /// <summary>
        /// 소울 스톤의 획득 레벨  (뭘 먹어서 나온건지 레벨)
        /// </summary>
        public int SoulStoneLevel { get { return _soulStoneLevel; } set { _soulStoneLevel = value; } }

        /// <summary>
        /// Growth items have their stats scaled by character level through the DoCompenstate
        /// methods and GetSmeltSubStat. Every stat line in their tooltips is wrapped in cyan.
        /// </summary>
        public bool IsGrowthItem { get { return _spec.growthItem; } }
        public long LuxuryCode { get { return _luxuryCode; } }

        public int DustRatio { get { return _spec.dustRatio; } }

        public List<long> PassiveSkills { get { return _spec.passiveSkills; } }
        public List<long> LuxuryPassiveList { get { return _luxuryPassiveList; } }

        public bool IsBinding { get { return _bindState == 1; } }
        public string BindingId { get { return _bindId; } }

        public int EnhanceItemCode
        {
            get
            {
                // Common and Uncommon share one code and Rare has its own. Epic, Legend and any
                // other grade fall to the last code.
                if (_spec.equipGrade == EquipGrade.Common || _spec.equipGrade == EquipGrade.UNCOMMON)
                {
                    return 1000;
                }
                else if (_spec.equipGrade == EquipGrade.Rare)
                {
                    return 1001;
                }
                else
                {
                    return 1002;
                }
            }
        } // EnhanceItemCode

        /// <summary>
        /// Passes a null character, so growth scaling is skipped and the value uses the full item
        /// level.
        /// </summary>
        public float EquipValue { get { return this.GetEquipValueFloat(null); } }

		public Equip Equip { get { return _equip; } set { _equip = value; } }

        /// <summary>
        /// Total = spec base + rolled offset, then enhancement and passive scaling. These are the
        /// season 1 stats.
        /// </summary>
        public int AttackPower { get { return CalcStat_ForSesson1(_spec.attackPower + _attackPowerRnd); } }
        public int Armor { get { return CalcStat_ForSesson1(_spec.armor + _armorRnd); } }
        public int SpellPower { get { return CalcStat_ForSesson1(_spec.spellPower + _spellPowerRnd); } }
        public int SpellResist { get { return CalcStat_ForSesson1(_spec.spellResist + _spellResistRnd); } }
        /// <summary>
        /// HP combines the spec hp field with _hpRnd. Tooltip and compensation code pairs this
        /// property with StatType.MaxHP.
        /// </summary>
        public int HP { get { return CalcStat_ForSesson1(_spec.hp + _hpRnd); } }
        public int HPRegen { get { return CalcStat_ForSesson1(_spec.hpRegen + _hpRegenRnd); } }
        public int CritRating { get { return CalcStat_ForSesson1(_spec.critRating + _critRatingRnd); } }
        public int LuckRating { get { return CalcStat_ForSesson1(_spec.luckRating + _luckRatingRnd); } }
        public int Initiative { get { return CalcStat_ForSesson1(_spec.initiative + _initiativeRnd); } }
        public int PowerRegen { get { return CalcStat_ForSesson1(_spec.powerRegen + _powerRegenRnd); } }

        /// <summary>
        /// Same stats previewed at one enhancement level higher.
        /// </summary>
        public int AttackPower_n { get { return CalcStat_ForSesson1(_spec.attackPower + _attackPowerRnd, 1); } }
        public int Armor_n { get { return CalcStat_ForSesson1(_spec.armor + _armorRnd, 1); } }
        public int SpellPower_n { get { return CalcStat_ForSesson1(_spec.spellPower + _spellPowerRnd, 1); } }
        public int SpellResist_n { get { return CalcStat_ForSesson1(_spec.spellResist + _spellResistRnd, 1); } }
        public int HP_n { get { return CalcStat_ForSesson1(_spec.hp + _hpRnd, 1); } }
        public int HPRegen_n { get { return CalcStat_ForSesson1(_spec.hpRegen + _hpRegenRnd, 1); } }
        public int CritRating_n { get { return CalcStat_ForSesson1(_spec.critRating + _critRatingRnd, 1); } }
        public int LuckRating_n { get { return CalcStat_ForSesson1(_spec.luckRating + _luckRatingRnd, 1); } }
        public int Initiative_n { get { return CalcStat_ForSesson1(_spec.initiative + _initiativeRnd, 1); } }
        public int PowerRegen_n { get { return CalcStat_ForSesson1(_spec.powerRegen + _powerRegenRnd, 1); } }

        /// <summary>
        /// CanEquip and IsCanEquipByCharType read this list. A CharacterType.All entry admits every
        /// character.
        /// </summary>
        public List<CharacterType> EnableCharList { get { return _spec.enableChar; } }

        /// <summary>
        /// 승급속성 효과값 : 장비등급 상승값 왕관개수로 기존방식( 등급 x200 ) 을 대치한다.
        /// </summary>
        /// <returns></returns>
        public float GetGradeModifier()
        {
            // A missing grade row yields the neutral factor 1.0.
            Corgi.Spec.SpecEquipGradeInfo _gradeSpec = CorgiStaticData.Instance.GetEquipGradeInfo(this.EquipGrade);

            if (_gradeSpec == null)
                return 1.0f;

            // GetEquipValueFloat uses this factor outside season 2. CalcStat_ForSesson1 reads the
            // same grade row directly rather than calling this method.
            return _gradeSpec.valueFactor;
        }

        /// <summary>
        /// Item value used for ranking. A null charItem disables growth scaling, as EquipValue
        /// does. additionalCS is added after every branch.
        /// </summary>
        public float GetEquipValueFloat(CharacterItem charItem)
        {
            float resultValue = 0.0f;

            // itemLevel starts at the spec level. The growth branches below may lower it to
            // reflect the character.
            int itemLevel = this.EquipLevel;
            float itemFactor = GetGradeModifier();

            int intensionCount = this.IntensionCount;// EnhanceLevel
            // Stays 0 in season 2, which counts enhancement as a flat percentage of item level
            // instead of reading the enhance table.
            int intensionIncreaseValueFactor = 0;
            if (IsSeason2)
            {
                // A growth item is scaled only while the character is below both the item level
                // and its own cap. The integer math truncates, so item level 60, character level
                // 30 and cap 70 give 60 × 30 / 70 = 25.
                if (this.IsGrowthItem && charItem != null)
                {
                    int charLevel = charItem.Level;
                    if (charLevel < this.EquipLevel && charLevel < charItem.MaxLevel)
                    {
                        itemLevel = itemLevel * charLevel / charItem.MaxLevel;
                    }
                }

                // The season 2 value ignores the grade factor. Level 50 with +5 enhancement and 3
                // smelts gives 150 + 50 × 8 × 0.01 = 154.
                resultValue = itemLevel * 3 + itemLevel * (this.IntensionCount + SmeltCount) * 0.01f;
            }
            else
            {
                // Every season other than 2 takes this branch, including season 1 and season 0.
                if (this.IsGrowthItem && charItem != null)
                {
                    int charLevel = charItem.Level;
                    if (charLevel < this.EquipLevel && charLevel < charItem.MaxLevel)
                    {
                        // Outside season 2, a growth item simply takes the character's level as
                        // its item level.
                        itemLevel = charItem.Level;
                    }
                }

                if (intensionCount > 0)
                {
                    // The enhance table is indexed from 0, so +1 reads row 0.
                    Corgi.Spec.SpecEquipEnhanceInfo specEquipEnhanceInfo = CorgiLogicHelper.GetEquipEnhanceInfo(intensionCount - 1);
                    if (specEquipEnhanceInfo != null)
                    {
                        intensionIncreaseValueFactor = specEquipEnhanceInfo.valueIncrease;
                    }
                }
                // Level 40 with grade factor 1.5 and a 10 % increase gives 40 × 1.5 × 1.1 = 66.
                resultValue = itemLevel * itemFactor * (1 + intensionIncreaseValueFactor * 0.01f);
            }

            // additionalCS from the spec is added after either formula. For example, the season 2
            // value 154 with additionalCS 10 gives 164.
            return resultValue + this._spec.additionalCS;
        }

        public int GetEquipValue(CharacterItem charItem)
        {
            // The cast truncates toward zero, so 66.9 ranks the same as 66.
            return (int)this.GetEquipValueFloat(charItem);
        }
			
		/// <summary>
		/// Checks run in order: character level, already equipped, soul-binding to another
		/// character, then character type. An empty enableChar list always fails.
		/// </summary>
		public bool CanEquip(CharacterItem character)
        {
            // A null character fails before any lookup, so the checks below can dereference it.
            if (character == null)
                return false;

            // For example, MinCharLevel 30 rejects a level 29 character and accepts a level 30
            // one.
            if (this.MinCharLevel > character.Level)
                return false;

            // This check asks the player's inventory singleton about this item's id, so the result
            // depends on global player state and not only on the given character.
            if (Singleton<Player>.Instance.Inventory.IsEquippedItem(Id))
                return false;

            // soul-bound 인 경우에는 착용가능한 것인지를 한번더 검사한다.
            if (IsBinding == true && BindingId != null && BindingId != character.Id)
                return false;
			
            // 캐릭터타입과 착용가능한 캐릭터타입을 비교한다.
            List<CharacterType> enableCharList = _spec.enableChar;
            // The first entry that is All or equals the character's type succeeds. The list must
            // not be null here, since the loop enumerates it directly.
            foreach (CharacterType charType in enableCharList)
            {
                if (charType == CharacterType.All || charType == character.CharType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 이 장비의 착용가능여부를 체크한다. ( only 캐릭터타입 )
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        public bool IsCanEquipByCharType(CharacterItem character)
        {
            // 캐릭터타입과 착용가능한 캐릭터타입을 비교한다.
            List<CharacterType> enableCharList = _spec.enableChar;
            // Unlike CanEquip, this ignores level, equipped state and binding. It also does not
            // check character for null, but the short-circuit means a leading All entry returns
            // true before the character is touched.
            foreach (CharacterType charType in enableCharList)
            {
                if (charType == CharacterType.All || charType == character.CharType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both values are computed for the same character, so growth scaling applies equally to
        /// each side.
        /// </summary>
        public override bool IsBetter(CharacterItem charInst, IInventoryItem item)
        {
            if (item == null)
                return false;

            EquipItem equipItem = item as EquipItem;
            if (equipItem == null)
                return false;

            // Both values come from GetEquipValue, which truncates, so fractional differences
            // below 1 can tie. For example, 66.9 against 66.2 is a tie of 66 and falls through to
            // the tier check.
            int myValue = GetEquipValue(charInst);
            int otherValue = equipItem.GetEquipValue(charInst);
            if (myValue > otherValue)
                return true;

            // 최근에 만든 장비가 좋은녀ㅕㅠ~
            if (myValue == otherValue && this.EquipTier > equipItem.EquipTier)
                return true;


            // Equal value with an equal or lower tier counts as not better. Two identical items
            // therefore never rank above each other.
            return false;
        }
		
		/// <summary>
		/// Copies each saved field into this instance and returns whatever base.Load gives for the
		/// same JSON. A key that is absent leaves its field unchanged, so an instance that is
		/// loaded again keeps earlier values for missing keys.
		/// </summary>
		public override bool Load(JSONObject json)
        {
            // saved state
            _saveData = json;
			
			// Defaults to 0, which matches neither jewel branch below. An item saved without a
			// season therefore loses both its jewel code and its luxury code.
			int equipSeason = 0;
			if (CorgiJson.IsValidInt(json, "season"))
				equipSeason = CorgiJson.ParseInt(json, "season");
			
			// bindState and bindId are read without a presence check. IsBinding is true only for
			// the value 1.
			_bindState = CorgiJson.ParseInt(json, "bindState");
			_bindId = CorgiJson.ParseString(json, "bindId");

            // Each offset is read only when its key is present. A fresh item keeps 0 for missing
            // keys, while a reused instance keeps its previous offset.
            if (CorgiJson.IsValid(json, "hpRnd"))
            {
                _hpRnd = CorgiJson.ParseInt(json, "hpRnd");
            }
           
            if (CorgiJson.IsValid(json, "hpRegenRnd"))
            {
                _hpRegenRnd = CorgiJson.ParseInt(json, "hpRegenRnd");
                Corgi.Spec.SpecStatValue hpRegenRatio = CorgiLogicHelper.GetEquipItemStatValue("hpRegenRatio");
                if (hpRegenRatio != null)
                {
                    // The rolled regen value is stored already multiplied by the ratio, and the
                    // int cast truncates toward zero (7 × 0.5 = 3.5 becomes 3). Everything that
                    // later reads _hpRegenRnd, including SetCopyRandomStat_ForSeason1, gets the
                    // scaled value.
                    double temp = _hpRegenRnd * hpRegenRatio.valueFactor;
                    _hpRegenRnd = (int)temp;
                }
            }

            if (CorgiJson.IsValid(json, "attackPowerRnd"))
            {
                _attackPowerRnd = CorgiJson.ParseInt(json, "attackPowerRnd");
            }

            if (CorgiJson.IsValid(json, "armorRnd"))
            {
                _armorRnd = CorgiJson.ParseInt(json, "armorRnd");
            }

            if (CorgiJson.IsValid(json, "spellPowerRnd"))
            {
                _spellPowerRnd = CorgiJson.ParseInt(json, "spellPowerRnd");
            }

            if (CorgiJson.IsValid(json, "spellResistRnd"))
            {
                _spellResistRnd = CorgiJson.ParseInt(json, "spellResistRnd");
            }

            if (CorgiJson.IsValid(json, "critRatingRnd"))
            {
                _critRatingRnd = CorgiJson.ParseInt(json, "critRatingRnd");
            }

            if (CorgiJson.IsValid(json, "luckRatingRnd"))
            {
                _luckRatingRnd = CorgiJson.ParseInt(json, "luckRatingRnd");
            }

            if (CorgiJson.IsValid(json, "initiativeRnd"))
            {
                _initiativeRnd = CorgiJson.ParseInt(json, "initiativeRnd");
            }

            if (CorgiJson.IsValid(json, "powerRegenRnd"))
            {
                _powerRegenRnd = CorgiJson.ParseInt(json, "powerRegenRnd");
            }

            // The enhancement level drives the enhance-table rows in both season formulas and the
            // title suffix. It stays unchanged when the key is missing.
            if (CorgiJson.IsValid(json, "intensionCount"))
            {
                _intensionCount = CorgiJson.ParseInt(json, "intensionCount");
            }

            if (CorgiJson.IsValid(json, "jewelCode"))
            {
				// The same "jewelCode" key means a jewel for season 1 and a luxury code for season
				// 2. The choice uses the saved "season" field, not the spec's seasonType, and any
				// other season value drops the code. "season" must therefore be parsed before this
				// point.
				if (equipSeason == 1)
				{
                	_jewelCode = CorgiJson.ParseLong(json, "jewelCode");
				}
				else if (equipSeason == 2)
				{
					_luxuryCode = CorgiJson.ParseLong(json, "jewelCode");
				}
            }

            if (CorgiJson.IsValid(json, "jewelSkillCode"))
            {
                _JewelSkillCode = CorgiJson.ParseLong(json, "jewelSkillCode");
                _soulStoneLevel = CorgiJson.ParseInt(json, "jewelSkillCode");
            }
			
			if (CorgiJson.IsValid(json, "ct"))
			{
				string dt = CorgiJson.ParseString(json, "ct");
				// DateTime.Parse follows the current culture and throws FormatException on an
				// unparseable string. A missing key leaves _ct at DateTime.MinValue.
				_ct = DateTime.Parse(dt);
			}
			else
				_ct = new DateTime();
			
			// intensionExp becomes StackedExp. This counter and the three below keep their prior
			// values when their keys are missing, because each read is gated by IsValidInt.
			if (CorgiJson.IsValidInt(json, "intensionExp"))
			{
				_exp = CorgiJson.ParseInt(json , "intensionExp");
			}
			
			if (CorgiJson.IsValidInt(json, "optionSmeltCnt"))
			{
				_smeltCount = CorgiJson.ParseInt (json, "optionSmeltCnt");
			}
			
			if (CorgiJson.IsValidInt(json, "optionResetCnt"))
			{
				_optionResetCount = CorgiJson.ParseInt (json, "optionResetCnt");
			}
			
			if (CorgiJson.IsValidInt(json, "smeltResetCnt"))
			{
				_smeltResetCount = CorgiJson.ParseInt (json, "smeltResetCnt");
			}
						
			// read sub-option state
            MainStatList.Clear();
            // MainStatList is cleared just above together with this list. Season 2 main stats stay
            // empty until Load(long) rebuilds them, so a tooltip built between the two loads lists
            // no main stats.
            SubStatList.Clear();
            // Three new SubStatInfo objects are made on every load. References to slot objects
            // taken from an earlier load are therefore not updated.
            SubStatInfo subOption1Info = new SubStatInfo();
            SubStatInfo subOption2Info = new SubStatInfo();
            SubStatInfo subOption3Info = new SubStatInfo();

            if (CorgiJson.IsValidString(json, "option1Stat"))
            {
                // Stat names are matched regardless of case through the spec helper. A slot whose
                // stat key is absent keeps the SubStatInfo default type.
                subOption1Info.statType = (StatType)Corgi.Spec.CorgiSpecHelper.ParseEnumIgnoreCase(typeof(StatType), CorgiJson.ParseString(json, "option1Stat"));
            }

            if (CorgiJson.IsValidInt(json, "option1Cnt"))
            {
                subOption1Info.smeltCount = CorgiJson.ParseInt(json, "option1Cnt");
            }

            if (CorgiJson.IsValid(json, "option1Value"))
            {
                // option1Value becomes statValueList, the per-smelt percentages that
                // GetSmeltSubStat applies to the slot's base and sums.
                subOption1Info.statValueList = CorgiJson.ParseArrayInt(json, "option1Value");
            }

            // Exactly three sub-option entries are always added, even when their keys are absent.
            // Missing ones keep the SubStatInfo defaults, so index 0..2 is always valid after
            // loading.
            SubStatList.Add(subOption1Info);

            if (CorgiJson.IsValidString(json, "option2Stat"))
            {
                subOption2Info.statType = (StatType)Corgi.Spec.CorgiSpecHelper.ParseEnumIgnoreCase(typeof(StatType), CorgiJson.ParseString(json, "option2Stat"));
            }

            if (CorgiJson.IsValidInt(json, "option2Cnt"))
            {
                subOption2Info.smeltCount = CorgiJson.ParseInt(json, "option2Cnt");
            }

            if (CorgiJson.IsValid(json, "option2Value"))
            {
                subOption2Info.statValueList = CorgiJson.ParseArrayInt(json, "option2Value");
            }

            SubStatList.Add(subOption2Info);

            if (CorgiJson.IsValidString(json, "option3Stat"))
            {
                subOption3Info.statType = (StatType)Corgi.Spec.CorgiSpecHelper.ParseEnumIgnoreCase(typeof(StatType), CorgiJson.ParseString(json, "option3Stat"));
            }

            if (CorgiJson.IsValidInt(json, "option3Cnt"))
            {
                subOption3Info.smeltCount = CorgiJson.ParseInt(json, "option3Cnt");
            }

            if (CorgiJson.IsValid(json, "option3Value"))
            {
                subOption3Info.statValueList = CorgiJson.ParseArrayInt(json, "option3Value");
            }

            SubStatList.Add(subOption3Info);

			// IsValidLong guards only this field. The trinket set below is built only for a
			// positive code, which GetTooltipSetItemTrinketInfo relies on through the same check.
			if (CorgiJson.IsValidLong(json, "trinketOpt"))
			{
				_trinketSetCode = CorgiJson.ParseLong(json, "trinketOpt");
			}

            //상점에서 살때 트림킷용 셋팅코드가 장비마다 다른데 적용되지 않고 있어서 수정
            if (_trinketSetCode > 0)
            {
				// A new EquipSet is made only for a positive code. When the code is 0 or negative,
				// any trinket set from an earlier load stays in place.
				_trinketSet = new EquipSet();
				_trinketSet.Load(_trinketSetCode);
            }

			// base.Load receives the same JSON and its result becomes this method's result. Every
			// field above has already been written, whichever way it returns.
			return base.Load(json);
		}
		
		/// <summary>
		/// Sets the static definition and derives set and season 2 data. It returns false on a
		/// non-positive code, a missing definition, or a missing season 2 table row.
		/// </summary>
		public override bool Load(long code)
        {
			// Codes of zero or below never match a definition, so they are rejected before the
			// lookup.
			if (code<=0) {
				// error
				DebugUtils.Assert(false);
				return false;
			}

            // static state
            Corgi.Spec.SpecEquipInfo spec = (Corgi.Spec.SpecEquipInfo)CorgiStaticData.Instance.GetData("equipInfo", code);
            if (spec == null)
            {
                DebugUtils.Assert(false);
                return false;
            }

            _spec = spec;
            // After a successful load, _equipSet is non-null exactly when setCode > 0. The set
            // tooltips depend on this when they dereference it after the same check.
            if( _spec.setCode > 0L )
            {
            	// A new set object is made each time setCode is positive. When setCode is 0, a set
            	// built by an earlier load stays in place.
            	_equipSet = new EquipSet();
				_equipSet.Load(_spec.setCode);
            }

            // 20141210 기획에 따른 처리, 시즌2 아이템은 강화될때 초기 스텟수치를 20%씩 증가된 수치로 적용되게 변경함.
            if (IsSeason2)
            {
                // The enhance-stat row for the item level supplies the single multiplier applied
                // to every main-stat weight below.
                Corgi.Spec.SpecEnchanceStatInfo specInfo = CorgiStaticData.Instance.GetEnhanceStatInfo(EquipLevel);
                // These early returns leave _spec and _equipSet already assigned while
                // MainStatList is not rebuilt and the luxury stats are not refreshed.
                if (specInfo == null)
                {
                    Debug.LogWarning(string.Format("not found specEnhanceStatInfo : {0} level : {1}", Code, EquipLevel));
                    return false;
                }

                // The sub-type row holds the parallel weight and type lists that define which main
                // stats this kind of item has.
                Corgi.Spec.SpecEquipSubTypeInfo specSubTypeInfo = CorgiStaticData.Instance.GetEquipSubTypeInfo(EquipSubType);
                if (specSubTypeInfo == null)
                {
                    Debug.LogWarning(string.Format("not found SpecEquipSubTypeInfo : {0} {1}", Code, EquipSubType));
                    return false;
                }

                MainStatList.Clear();
                // statValueList and statTypeList are read as parallel lists by index. Entries with
                // a non-positive weight or a None type are dropped, so MainStatList may be shorter
                // than the spec lists.
                for (int i = 0; i < specSubTypeInfo.statValueList.Count; ++i)
                {
                    float statValue = specSubTypeInfo.statValueList[i];
                    if (statValue <= 0)
                        continue;

                    StatType statType = specSubTypeInfo.statTypeList[i];
                    if (statType == StatType.None)
                        continue;

                    // The sub-type weight is multiplied by the level's enhance factor. Math.Round
                    // rounds halves to even by default, so 10 × 1.25 = 12.5 becomes 12, while 14 ×
                    // 1.25 = 17.5 becomes 18.
                    float newValue = statValue * specInfo.statValue;
                    MainStatInfo mainStat = new MainStatInfo();
                    mainStat.statType = statType;
                    mainStat.statValue = (int)Math.Round(newValue);
                    MainStatList.Add(mainStat);
                }

                // SubStatList is filled by Load(JSONObject). When that has not run yet, this loop
                // sees only the entries left from an earlier load, or none.
                for (int i = 0; i < SubStatList.Count; ++i)
                {
                    // Each slot's value comes from the smelt table for the item level and that
                    // slot's type. A slot whose type was never set still gets a lookup with its
                    // default type.
                    int SmeltStatValue = CorgiLogicHelper.GetSmeltStatValue(EquipLevel, SubStatList[i].statType);
                    SubStatList[i].SetStatValue(SmeltStatValue);
                }
            }

            LuxuryStatList.Clear();
            // LuxuryCode is only filled by Load(JSONObject), so luxury stats appear only when the
            // saved state was read before this runs. LuxuryStatList is always cleared first so a
            // reload never keeps old entries.
            if (IsSeason2 && LuxuryCode > 0)
            {
                // When the luxury row is missing, SetLuxuryStatList is not called. LuxuryStatList
                // then stays empty, but _luxuryPassiveList keeps codes from any earlier call.
                Corgi.Spec.SpecLuxuryInfo luxuryInfo = (Corgi.Spec.SpecLuxuryInfo)CorgiStaticData.Instance.GetData("luxuryInfo", LuxuryCode);
                if (luxuryInfo != null)
                {
                    // Only the six listed slot types have luxury lists. Any other equipment type
                    // gets no luxury stats, and _luxuryPassiveList is left as it was.
                    switch (EquipType)
                    {
                        case EquipType.Weapon:
                            SetLuxuryStatList(EquipType.Weapon, luxuryInfo.weaponStatNameList, luxuryInfo.weaponStatValueList);
                            break;
                        case EquipType.Armor:
                            SetLuxuryStatList(EquipType.Armor, luxuryInfo.armorStatNameList, luxuryInfo.armorStatValueList);
                            break;
                        case EquipType.Cloak:
                            SetLuxuryStatList(EquipType.Cloak, luxuryInfo.cloakStatNameList, luxuryInfo.cloakStatValueList);
                            break;
                        case EquipType.Helmet:
                            SetLuxuryStatList(EquipType.Helmet, luxuryInfo.helmetStatNameList, luxuryInfo.helmetStatValueList);
                            break;
                        case EquipType.Glove:
                            SetLuxuryStatList(EquipType.Glove, luxuryInfo.gloveStatNameList, luxuryInfo.gloveStatValueList);
                            break;
                        case EquipType.Boots:
                            SetLuxuryStatList(EquipType.Boots, luxuryInfo.bootsStatNameList, luxuryInfo.bootsStatValueList);
                            break;
                    }
                }
            }

			// Season 1 items also return true here without any stat list being built, since their
			// stats come from the flat spec fields and rolled offsets.
			return true;
		}
		
		/// <summary>
		/// Nothing needs setting up after loading, so this always reports success.
		/// </summary>
		public override bool InitState()
        {
            return true;
		}
		
		/// <summary>
		/// Only the id changes. _bindState is untouched, so IsBinding keeps its loaded value.
		/// </summary>
		public void SetBindCharacter(string characterId)
		{
			// Both branches assign characterId as given, so passing null clears the id while
			// IsBinding may stay true. CanEquip then skips its binding check, because that check
			// requires a non-null BindingId.
			if (null != characterId) {
				_bindId = characterId;
			} else {
				_bindId = null;
			}
		}

        /// <summary>
        /// Forwards to whichever of the equipment and trinket sets exist.
        /// </summary>
        public void OnUpdateEquip(CharacterItem charItem)
        {
            // Each set is refreshed only when it exists, so an item with neither set code does
            // nothing here.
            if (_equipSet != null)
            {
                _equipSet.OnUpdate(charItem);
            }

            if (_trinketSet != null)
            {
                _trinketSet.OnUpdate(charItem);
            }
        }

        /// <summary>
        /// True when the character wears enough pieces of this item's set for a set effect.
        /// </summary>
        public bool HaveSetBonus(CharacterItem charItem)
        {
            if (_equipSet == null || charItem == null)
                return false;

            // OnUpdate runs with the given character before the effect list is read, so the answer
            // reflects that character's current equipment.
            _equipSet.OnUpdate(charItem);
            return _equipSet.GetSetEffectList().Count > 0;
        }

        /// <summary>
        /// Season 1 stat formula. origStat is the spec base plus the rolled offset, and
        /// addIntension shifts the enhancement level for previews. The result is scaled by the
        /// enhancement increase, by the level-to-passive ratio, and, when a passive value is
        /// present, by the grade factor.
        /// </summary>
        private int CalcStat_ForSesson1(int origStat, int addIntension = 0)
        {
            int itemReqLevel = _spec.equipLevel;
            int passiveValue = 0;
            // Only the first passiveSkillValue entry is used, because the loop breaks after one
            // pass. A null or empty list leaves passiveValue at 0, which skips the grade exponent
            // step below.
            if (_spec.passiveSkillValue != null)
            {
                foreach (long value in _spec.passiveSkillValue)
                {
                    passiveValue += (int)value;
                    break;
                }
            }

            float valueFactor = 1.0f;

            // A missing grade row keeps the neutral factor of 1.0.
            Corgi.Spec.SpecEquipGradeInfo equipGradeInfo = CorgiStaticData.Instance.GetEquipGradeInfo(EquipGrade);
            if (equipGradeInfo != null)
            {
                valueFactor = equipGradeInfo.valueFactor;
            }

            int intensionIncreaseValueFactor = 0;
            // addIntension lets the _n properties preview the stat one enhancement level higher
            // without changing _intensionCount.
            int intensionCount = _intensionCount + addIntension;
            if (intensionCount > 0)
            {
                // The enhance table is indexed from 0, so enhancement level 1 reads row 0. overT6
                // items read a separate increase column.
                Corgi.Spec.SpecEquipEnhanceInfo specEquipEnhanceInfo = CorgiLogicHelper.GetEquipEnhanceInfo(intensionCount - 1);
                if (specEquipEnhanceInfo != null)
                {
                    if (_spec.overT6)
                        intensionIncreaseValueFactor = specEquipEnhanceInfo.valueIncreaseT6;
                    else
                        intensionIncreaseValueFactor = specEquipEnhanceInfo.valueIncrease;
                }
            }

            // Converts the integer percentage to a fraction, so 20 becomes 0.2.
            float intensionIncreaseValue = intensionIncreaseValueFactor / 100f;

            // When passiveValue reaches equipLevel, the level ratio is dropped and only the
            // enhancement fraction remains, so an unenhanced item yields 0 in that case.
            // Otherwise, with passiveValue 0 and an increase of 20, origStat 100 becomes 100 × 1.2
            // = 120.
            double enhancedValue = ((_spec.equipLevel - passiveValue <= 0)
                ? origStat * (intensionIncreaseValue)
                : origStat * (1 + intensionIncreaseValue) * ((double)_spec.equipLevel / (_spec.equipLevel - passiveValue)));

            // With a passive value, the result is scaled by (1.6 / grade factor)^1.8. A grade
            // factor of 1.6 leaves it unchanged, and 3.2 multiplies it by about 0.287.
            if (passiveValue > 0)
            {
                // With equipLevel 40, passiveValue 10 and no enhancement, origStat 100 first
                // becomes 100 × 40 / 30 ≈ 133.3. A grade factor of 1.6 leaves it unchanged, and
                // rounding gives 133.
                double stdValue = 1.6;
                enhancedValue *= Math.Pow((stdValue / (double)valueFactor), 1.8d);
            }

            // Adding 0.5 before the int cast rounds positive halves up (120.5 becomes 121).
            // Negative values are truncated toward zero (-2.7 becomes -2).
            return (int)(enhancedValue + 0.5f);
        }

        #region TOOLTIP
        /// <summary>
        /// Adds the grade colour tag, and for season 1 the old-equipment prefix, in front of a
        /// name. For example, a season 2 Rare name becomes the blue tag followed by the name with
        /// no prefix.
        /// </summary>
        private string GetGradeNameForLog(string inputStr)
        {
            string tStatName = inputStr;
            // The prefix string is fetched on every call, although only season 1 branches use it.
            string equipStr = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "oldEquipPrefix");

            // Grades outside the five listed return the input uncoloured. Season 1 names get the
            // old-equipment prefix.
            if (this.EquipGrade == EquipGrade.Common)
            {
                if (this.EquipSeason == 1)
                {
                    tStatName = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_WHITE, equipStr, tStatName);
                }
                else
                {
                    tStatName = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_WHITE, tStatName);
                }
            }
            else if (this.EquipGrade == EquipGrade.UNCOMMON)
            {
                if (this.EquipSeason == 1)
                {
                    tStatName = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_GREEN, equipStr, tStatName);

                }
                else
                {
                    tStatName = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_GREEN, tStatName);
                }
            }
            else if (this.EquipGrade == EquipGrade.Rare)
            {
                if (this.EquipSeason == 1)
                {
                    tStatName = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_BLUE, equipStr, tStatName);
                }
                else
                {
                    tStatName = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_BLUE, tStatName);
                }
            }
            else if (this.EquipGrade == EquipGrade.Epic)
            {
                if (this.EquipSeason == 1)
                {
                    tStatName = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_PURPLE, equipStr, tStatName);
                }
                else
                {
                    tStatName = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_PURPLE, tStatName);
                }
            }
            else if (this.EquipGrade == EquipGrade.Legendary)
            {
                if (this.EquipSeason == 1)
                {
                    tStatName = CorgiString.Format("{0}{1} {2}", CorgiColor.BBC_COLOR_MUSTARD, equipStr, tStatName);

                }
                else
                {
                    tStatName = CorgiString.Format("{0}{1}", CorgiColor.BBC_COLOR_MUSTARD, tStatName);
                }
            }

            return tStatName;

        }

        /// <summary>
        /// Wraps text in the grade colour and never adds the season prefix, unlike
        /// GetGradeNameForLog. Grades outside the five listed return the text untouched.
        /// </summary>
        private string GetGradeColor(string inputStr)
        {
            string tInputStr = inputStr;

            // Always closes with white so text that follows is not tinted by the grade colour.
            if (this.EquipGrade == EquipGrade.Common)
            {
                tInputStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_WHITE, tInputStr, CorgiColor.BBC_COLOR_WHITE);
            }
            else if (this.EquipGrade == EquipGrade.UNCOMMON)
            {
                tInputStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_GREEN, tInputStr, CorgiColor.BBC_COLOR_WHITE);
            }
            else if (this.EquipGrade == EquipGrade.Rare)
            {
                tInputStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_BLUE, tInputStr, CorgiColor.BBC_COLOR_WHITE);
            }
            else if (this.EquipGrade == EquipGrade.Epic)
            {
                tInputStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_PURPLE, tInputStr, CorgiColor.BBC_COLOR_WHITE);
            }
            else if (this.EquipGrade == EquipGrade.Legendary)
            {
                tInputStr = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_MUSTARD, tInputStr, CorgiColor.BBC_COLOR_WHITE);
            }

            return tInputStr;

        }

        public override string GetTooltipTitle()
        {
            string str = GetGradeNameForLog(this.Name);
            // The "+n" suffix appears only once the item is enhanced.
            str += _intensionCount <= 0 ? string.Empty : ("  (+" + _intensionCount + ")");
            return str;
        }

        /// <summary>
        /// Same grade-coloured name as GetTooltipTitle, but without the enhancement suffix.
        /// </summary>
        public string GetTooltipName()
        {
            string str = GetGradeNameForLog(this.Name);

            return str;
        }

        /// <summary>
        /// Builds two lines. The first has type and grade in grade colour followed by the minimum
        /// character level. The second is an item-level line with the old-equipment prefix for
        /// season 1, or "T" and the tier for other seasons.
        /// </summary>
        public override string GetTooltipInfo()
        {
            string str = GetGradeColor(_spec.EquipTypeStr);
            str = CorgiString.Format("{0}({1})", str, GetGradeColor(_spec.EquipGradeStr));
            str = CorgiString.Format("{0}   {1} : {2}", str, GameDataString.GetString("minEquipLevel"), this.MinCharLevel);

            string equipStr = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "oldEquipPrefix");
            string tExp = String.Empty;

            // EquipSeason is the spec's seasonType, so this branch agrees with IsSeason1.
            if (this.EquipSeason == 1)
            {
                tExp = CorgiString.Format("{0} {1} : {2}", equipStr, GameDataString.GetString("EquipItemLevel"), this.EquipLevel);
            }
            else
            {
                tExp = CorgiString.Format("T{0} {1} : {2}", this.EquipTier, GameDataString.GetString("EquipItemLevel"), this.EquipLevel);
            }

            str = CorgiString.Format("{0}\n{1}", str, tExp);
            return str;
        }

        /// <summary>
        /// Season 1 shows the old-equipment prefix instead of a tier number.
        /// </summary>
        private string GetTier()
        {
            string equipStr = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "oldEquipPrefix");
            if (this.IsSeason1)
            {
                return equipStr;
            }
            return CorgiString.Format("T{0}", this.EquipTier.ToString());
        }

        /// <summary>
        /// Delegates with no character. A growth item therefore shows EquipLevel as its current
        /// level unless it is bound to a character that resolves.
        /// </summary>
        public string GetTooltipRequireLevel()
        {
            return GetTooltipRequireLevel(null);
        }

        /// <summary>
        /// A bound character replaces the argument. Growth items show the current level (the
        /// character's, or EquipLevel without one) with the min~max range.
        /// </summary>
        public string GetTooltipRequireLevel(CharacterItem charItem)
        {
            string str = string.Empty;

            if (this._spec.growthItem)
            {
                if (GetBindCharacter() != null)
                {
                    charItem = GetBindCharacter();
                }

                // For example, a growth item bound to a level 25 character with MinCharLevel 10
                // and GrowthMaxLevel 60 shows the growth label, then "25 (10~60)".
                int equipLevel = charItem == null ? EquipLevel : charItem.Level;

                str = CorgiString.Format("{3} : {0} ({1}~{2})", equipLevel, this.MinCharLevel, this.GrowthMaxLevel, GameDataString.GetString("growthEquipItemLevel"));
            }
            else
                str = CorgiString.Format("{1} : {0}", this.MinCharLevel, GameDataString.GetString("minEquipLevel"));

            // Both branches get this second line. GetTier supplies either the old-equipment prefix
            // or the "T" tier text.
            string tExp = CorgiString.Format("{0} {1} : {2}", GetTier(), GameDataString.GetString("EquipItemLevel"), this.EquipLevel);

            str = CorgiString.Format("{0}\n{1}", str, tExp);


            return str;
        }


        /// <summary>
        /// Resolves the binding through the Player singleton on every call, and returns null when
        /// no id is stored. Several callers call it twice in a row, which performs the lookup each
        /// time.
        /// </summary>
        public CharacterItem GetBindCharacter()
        {
            if (_bindId != null)
            {
                return Singleton<Player>.Instance.GetCharacter(_bindId);
            }

            return null;
        }

        /// <summary>
        /// Returns null when the item is not bound to a known character.
        /// </summary>
        public string GetTooltipBindInfo()
        {
            // Starts from null, and in C# concatenating null with a string yields that string. The
            // result is therefore the formatted binding text or null, never an empty string.
            string str = null;
            CharacterItem bindChar = GetBindCharacter();
            if (bindChar != null)
            {
                str = str + CorgiString.Format(GameDataString.GetString("EquipBinded"), bindChar.Name);
            }

            return str;
        }

        public override string GetTooltipDesc()
        {
            // Even without a character, a bound item still shows stats for its owner, because the
            // overload substitutes the bound character.
            return GetTooltipDesc(null);
        }

        public override string GetTooltipDesc(CharacterItem inCharInst)
        {
            string str = null;

            // A bound character always replaces the passed one, so stats are shown for the owner
            // even when another character is viewing.
            CharacterItem charInst = inCharInst;
            if (GetBindCharacter() != null)
            {
                charInst = GetBindCharacter();
            }

            // Every season other than 1, including 0, takes the season 2 path.
            if (IsSeason1)  // season1 도구
            {
                // With no character, season 1 lines show the uncompensated stats. In the branch
                // below, only growth items change value, since DoCompenstate_ForSeason1 passes
                // other items through.
                if (charInst == null)
                {
                    str += GetTooltipEquipItemStat_ForSeason1("AttackPower", this.AttackPower, true);
                    str += GetTooltipEquipItemStat_ForSeason1("ArmorRating", this.Armor, true);
                    str += GetTooltipEquipItemStat_ForSeason1("SpellPower", this.SpellPower, true);
                    str += GetTooltipEquipItemStat_ForSeason1("SpellResist", this.SpellResist, true);
                    str += GetTooltipEquipItemStat_ForSeason1("HP", this.HP, true);
                    str += GetTooltipEquipItemStat_ForSeason1("HPRegen", this.HPRegen, true);
                    str += GetTooltipEquipItemStat_ForSeason1("CritRating", this.CritRating, true);
                    str += GetTooltipEquipItemStat_ForSeason1("LuckRating", this.LuckRating, true);
                    str += GetTooltipEquipItemStat_ForSeason1("Initiative", this.Initiative, true);
                    str += GetTooltipEquipItemStat_ForSeason1("PowerRegen", this.PowerRegen, true);
                }
                else
                {
                    // Each stat uses its own compensation curve chosen by stat type. HP is passed
                    // as StatType.MaxHP, so it takes the plain level-ratio curve.
                    str += GetTooltipEquipItemStat_ForSeason1("AttackPower", DoCompenstate_ForSeason1(charInst, StatType.AttackPower, this.AttackPower), true);
                    str += GetTooltipEquipItemStat_ForSeason1("ArmorRating", DoCompenstate_ForSeason1(charInst, StatType.Armor, this.Armor), true);
                    str += GetTooltipEquipItemStat_ForSeason1("SpellPower", DoCompenstate_ForSeason1(charInst, StatType.SpellPower, this.SpellPower), true);
                    str += GetTooltipEquipItemStat_ForSeason1("SpellResist", DoCompenstate_ForSeason1(charInst, StatType.SpellResist, this.SpellResist), true);
                    str += GetTooltipEquipItemStat_ForSeason1("HP", DoCompenstate_ForSeason1(charInst, StatType.MaxHP, this.HP), true);
                    str += GetTooltipEquipItemStat_ForSeason1("HPRegen", DoCompenstate_ForSeason1(charInst, StatType.HPRegen, this.HPRegen), true);
                    str += GetTooltipEquipItemStat_ForSeason1("CritRating", DoCompenstate_ForSeason1(charInst, StatType.CritRating, this.CritRating), true);
                    str += GetTooltipEquipItemStat_ForSeason1("LuckRating", DoCompenstate_ForSeason1(charInst, StatType.LuckRating, this.LuckRating), true);
                    str += GetTooltipEquipItemStat_ForSeason1("Initiative", DoCompenstate_ForSeason1(charInst, StatType.Initiative, this.Initiative), true);
                    str += GetTooltipEquipItemStat_ForSeason1("PowerRegen", DoCompenstate_ForSeason1(charInst, StatType.PowerRegen, this.PowerRegen), true);
                }
            }
            else    // season2 도구
            {
                if (charInst == null)
                {
                    // Main stats include enhancement through GetMainStat_ForSeason2. The line
                    // helper returns an empty string for zero values, so empty stats leave no gap.
                    for (int i = 0; i < MainStatList.Count; i++)
                    {
                        if (MainStatList[i] != null)
                            str += GetTooltipEquipItemMainStat_ForSeason2(MainStatList[i].statType, this.GetMainStat_ForSeason2(i), true);
                    }

                    // Gems stop after their main stats, so they show no smelt line, no sub stats
                    // and no random-stat note.
                    if (this.EquipType == EquipType.Gem)
                        return str;

                    str += "\n";

                    if (IsEnhancePossibleEquipType)
                    {
                        // The smelt line shows SmeltCount against a fixed 15 in light grey and
                        // switches back to white afterwards.
                        string smeltOption = CorgiStaticStringData.Instance.GetString(LangStringType.itemInfo, "smeltOption");
                        str += CorgiString.Format("{0}{1} {2}/15{3}", CorgiColor.BBC_COLOR_LIGHT_GREY, smeltOption, SmeltCount, CorgiColor.BBC_COLOR_WHITE);
                        str += "\n";
                    }

                    // 추가 정보 세팅 //

                    for (int i = 0; i < SubStatList.Count; i++)
                    {
                        if (SubStatList[i] != null)
                        {
                            // Passing null makes growth items use the stored sub-stat base instead
                            // of the level table.
                            int subStatValue = GetSmeltSubStat(null, SubStatList[i]);
                            str += GetTooltipEquipItemStat(SubStatList[i].statType, SubStatList[i].smeltCount, subStatValue, true);
                        }
                    }

                    // Crowns add an obtain-condition note after their sub-stat lines.
                    if (this.EquipType == EquipType.Crown)
                    {
                        str += "\n";

                        string conditionString = CorgiStaticStringData.Instance.GetString(LangStringType.itemInfo, "HonorFlagObtainableCondition");
                        str += conditionString;
                    }

                }
                else
                {
                    // Here both main and sub stats pass through DoCompenstate_ForSeason2, which
                    // changes values only for growth items.
                    for (int i = 0; i < MainStatList.Count; i++)
                    {
                        if (MainStatList[i] != null)
                        {
                            // Growth scaling here uses GrowthMaxLevel as the ceiling.
                            int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetMainStat_ForSeason2(i));
                            str += GetTooltipEquipItemMainStat_ForSeason2(MainStatList[i].statType, value, true);
                        }
                    }

                    if (this.EquipType == EquipType.Gem)
                        return str;

                    str += "\n";

                    if (IsEnhancePossibleEquipType)
                    {
                        string smeltOption = CorgiStaticStringData.Instance.GetString(LangStringType.itemInfo, "smeltOption");
                        str += CorgiString.Format("{0}{1} {2}/15{3}", CorgiColor.BBC_COLOR_LIGHT_GREY, smeltOption, SmeltCount, CorgiColor.BBC_COLOR_WHITE);
                        str += "\n";
                    }

                    // 추가 정보 세팅 //
                    for (int i = 0; i < SubStatList.Count; i++)
                    {
                        if (SubStatList[i] != null)
                        {
                            // GetSmeltSubStat uses the character's level for the percentage base,
                            // and DoCompenstate_ForSeason2 then scales the whole sum by that level
                            // against GrowthMaxLevel.
                            int subStatValue = GetSmeltSubStat(charInst, SubStatList[i]);
                            subStatValue = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, subStatValue);
                            str += GetTooltipEquipItemStat(SubStatList[i].statType, SubStatList[i].smeltCount, subStatValue, true);
                        }
                    }

                    if (this.EquipType == EquipType.Crown)
                    {
                        str += "\n";

                        string conditionString = CorgiStaticStringData.Instance.GetString(LangStringType.itemInfo, "HonorFlagObtainableCondition");
                        str += conditionString;
                    }
                }
            }


            // Without saved state the rolled offsets are unknown, so the tooltip adds a note on
            // the random range.
            if (_saveData == null)
            {
                int statVariation = 3;
                str += CorgiString.Format(GameDataString.GetString("EquipRandomStat"), statVariation);
            }

            return str;
        }

        /// <summary>
        /// Unknown skill codes are skipped. With no skills the result is empty, but when every code
        /// is unknown it stays null.
        /// </summary>
        public string GetTooltipPassiveSkill()
        {
            string str = null;
            if (PassiveSkills.Count > 0)
            {
                foreach (long skillCode in PassiveSkills)
                {
                    Corgi.Spec.SpecSkillInfo skill = CorgiLogicHelper.GetSpecSkillInfo(skillCode);
                    if (skill == null)
                        continue;

                    string desc = skill.desc;
                    str += desc;
                    str += "\n";
                }
            }
            else
            {
                str = string.Empty;
            }
            return str;
        }

        //season 2 set 옵션 코드 틀 완료
        public string GetTooltipSetItemName()
        {
            string str = string.Empty;

            // Returns an empty string when there is no set. _equipSet is only dereferenced behind
            // this check.
            if (this.EquipSetCode > 0)
            {
                // Season 1 names carry no tier prefix.
                if (Season == (int)ItemSeason.Season1)
                {
                    // The season 1 branch assigns and returns in one step, with a space between
                    // the colour tag and the set name.
                    return str = CorgiString.Format("{0} {1}", CorgiColor.BBC_COLOR_MUSTARD, _equipSet.GetSetName());
                }
                else
                {
                    str += CorgiString.Format("{0}T{1} {2}", CorgiColor.BBC_COLOR_MUSTARD, this.EquipTier, _equipSet.GetSetName());
                }
            }

            return str;
        }

        /// <summary>
        /// Season 1 always shows the equipment set, even for gems. The gem or non-gem split applies
        /// only to other seasons.
        /// </summary>
        public string GetTooltipSetItemInfo(CharacterItem charItem)
        {
            if (IsSeason1) // season1
            {
                return GetTooltipSetItemEquipInfo(charItem);
            }
            else // season2
            {
                // In season 2, gems show their trinket set and all other types show the equipment
                // set.
                if (EquipType != EquipType.Gem)
                {
                    return GetTooltipSetItemEquipInfo(charItem); // 장비 타입별 스탯설정
                }
                else
                {
                    return GetTooltipSetItemTrinketInfo(charItem); // trinket 스탯설정
                }
            }
        }

        /// <summary>
        /// Builds the set name, then the slot list with worn slots in mustard and missing slots in
        /// grey, then each defined 2-, 3-, 4- and 6-piece bonus highlighted by worn count. Returns
        /// null when the item has no set.
        /// </summary>
        public string GetTooltipSetItemEquipInfo(CharacterItem charItem)
        {
            string str = null;

            // _equipSet is non-null whenever EquipSetCode > 0 after Load(long).
            if (EquipSetCode > 0)
            {
                str += CorgiColor.BBC_COLOR_MUSTARD + "<" + _equipSet.GetSetName() + ">" + CorgiColor.BBC_COLOR_END;
                str += "\n";

                // count tracks worn set pieces and j tracks slots already written, so " / " goes
                // only between slot names.
                int count = 0;
                int j = 0;
                // For example, a set covering weapon and boots, with only boots worn, gives a grey
                // weapon label, " / ", then mustard boots, leaving count at 1.
                if (_equipSet.IsSetSlot(EquipType.Weapon))
                {
                    // A null character marks every slot as missing, so the slot list is all grey.
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Weapon, _equipSet.Code) == false)
                    {
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setWeapon");
                    }
                    else
                    {
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setWeapon");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_equipSet.IsSetSlot(EquipType.Armor))
                {
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Armor, _equipSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setArmor");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setArmor");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_equipSet.IsSetSlot(EquipType.Cloak))
                {
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Cloak, _equipSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setCloak");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setCloak");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_equipSet.IsSetSlot(EquipType.Helmet))
                {
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Helmet, _equipSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setHelmet");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setHelmet");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_equipSet.IsSetSlot(EquipType.Glove))
                {
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Glove, _equipSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setGlove");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setGlove");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_equipSet.IsSetSlot(EquipType.Boots))
                {
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Boots, _equipSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setBoots");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setBoots");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                // The gem slot is labelled with the trinket string.
                if (_equipSet.IsSetSlot(EquipType.Gem))
                {
                    if (charItem == null || charItem.HasSetEquipItem(EquipType.Gem, _equipSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setTrinket");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setTrinket");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                // Bonus tiers whose description is null are skipped, so a set lists only the tiers
                // it defines.
                if (_equipSet.GetSet2Desc() != null)
                {
                    str += "\n\n";

                    // A set bonus is highlighted once the character wears at least that many
                    // pieces, here 2. A null charItem leaves count at 0, so every bonus stays
                    // grey.
                    if (count >= 2)
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                    else
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;

                    str += CorgiString.Format(GameDataString.GetString("SetItemEffect"), 2);
                    str += _equipSet.GetSet2Desc();
                    str += CorgiColor.BBC_COLOR_END;
                }

                if (_equipSet.GetSet3Desc() != null)
                {
                    str += "\n\n";

                    // For example, 3 worn pieces light the 2- and 3-piece bonuses and leave the 4-
                    // and 6-piece bonuses grey.
                    if (count >= 3)
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                    else
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                    str += CorgiString.Format(GameDataString.GetString("SetItemEffect"), 3);
                    str += _equipSet.GetSet3Desc();
                    str += CorgiColor.BBC_COLOR_END;
                }

                if (_equipSet.GetSet4Desc() != null)
                {
                    str += "\n\n";

                    if (count >= 4)
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                    else
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                    str += CorgiString.Format(GameDataString.GetString("SetItemEffect"), 4);
                    str += _equipSet.GetSet4Desc();
                    str += CorgiColor.BBC_COLOR_END;
                }

                if (_equipSet.GetSet6Desc() != null)
                {
                    str += "\n\n";

                    if (count >= 6)
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                    else
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                    str += CorgiString.Format(GameDataString.GetString("SetItemEffect"), 6);
                    str += _equipSet.GetSet6Desc();
                    str += CorgiColor.BBC_COLOR_END;
                }
            }

            return str;
        }


        /// <summary>
        /// Compares this item with another that is equipped. Season 1 compares ten fixed stats
        /// against the Equip instance. Season 2 matches main and sub stats by type and also lists
        /// stats only the other item has.
        /// </summary>
        public string GetTooltipEquipBaseComparisonDesc(CharacterItem inCharInst, EquipItem equipItem)
        {
            // Falls back to the plain description when there is nothing equipped to compare
            // against.
            if (equipItem == null)
                return GetTooltipDesc();
            if (equipItem.Equip == null)
                return GetTooltipDesc();

            CharacterItem charInst = inCharInst;
            Equip equip = equipItem.Equip;

            string str = null;

            if (GetBindCharacter() != null)
            {
                charInst = GetBindCharacter();
            }

            // Season 1 compares against the values of the equipped Equip instance, not the other
            // EquipItem's properties.
            if (IsSeason1)  // season1 reInfo
            {
                if (charInst == null)
                {
                    str += GetTooltipEquipItemComparisonStat("AttackPower", this.AttackPower, equip.AttackPower, true);
                    str += GetTooltipEquipItemComparisonStat("ArmorRating", this.Armor, equip.Armor, true);
                    str += GetTooltipEquipItemComparisonStat("SpellPower", this.SpellPower, equip.SpellPower, true);
                    str += GetTooltipEquipItemComparisonStat("SpellResist", this.SpellResist, equip.SpellResist, true);
                    str += GetTooltipEquipItemComparisonStat("HP", this.HP, equip.HP, true);
                    str += GetTooltipEquipItemComparisonStat("HPRegen", this.HPRegen, equip.HPRegen, true);
                    str += GetTooltipEquipItemComparisonStat("CritRating", this.CritRating, equip.CritRating, true);
                    str += GetTooltipEquipItemComparisonStat("LuckRating", this.LuckRating, equip.LuckRating, true);
                    str += GetTooltipEquipItemComparisonStat("Initiative", this.Initiative, equip.Initiative, true);
                    // PowerRegen is the last line, so it is printed without a trailing newline.
                    // The character branch below does the same.
                    str += GetTooltipEquipItemComparisonStat("PowerRegen", this.PowerRegen, equip.PowerRegen, false);
                }
                else
                {
                    str += GetTooltipEquipItemComparisonStat("AttackPower", DoCompenstate_ForSeason1(charInst, StatType.AttackPower, this.AttackPower), equip.AttackPower, true);
                    str += GetTooltipEquipItemComparisonStat("ArmorRating", DoCompenstate_ForSeason1(charInst, StatType.Armor, this.Armor), equip.Armor, true);
                    str += GetTooltipEquipItemComparisonStat("SpellPower", DoCompenstate_ForSeason1(charInst, StatType.SpellPower, this.SpellPower), equip.SpellPower, true);
                    str += GetTooltipEquipItemComparisonStat("SpellResist", DoCompenstate_ForSeason1(charInst, StatType.SpellResist, this.SpellResist), equip.SpellResist, true);
                    str += GetTooltipEquipItemComparisonStat("HP", DoCompenstate_ForSeason1(charInst, StatType.MaxHP, this.HP), equip.HP, true);
                    str += GetTooltipEquipItemComparisonStat("HPRegen", DoCompenstate_ForSeason1(charInst, StatType.HPRegen, this.HPRegen), equip.HPRegen, true);
                    str += GetTooltipEquipItemComparisonStat("CritRating", DoCompenstate_ForSeason1(charInst, StatType.CritRating, this.CritRating), equip.CritRating, true);
                    str += GetTooltipEquipItemComparisonStat("LuckRating", DoCompenstate_ForSeason1(charInst, StatType.LuckRating, this.LuckRating), equip.LuckRating, true);
                    str += GetTooltipEquipItemComparisonStat("Initiative", DoCompenstate_ForSeason1(charInst, StatType.Initiative, this.Initiative), equip.Initiative, true);
                    str += GetTooltipEquipItemComparisonStat("PowerRegen", DoCompenstate_ForSeason1(charInst, StatType.PowerRegen, this.PowerRegen), equip.PowerRegen, false);
                }
            }
            else    // season2 reInfo
            {
                // Without a character, the season 2 view lists this item's own stats alone and
                // prints no difference lines.
                if (charInst == null)
                {
                    for (int i=0; i<MainStatList.Count; i++)
                    {

                        if (MainStatList[i] != null)
                        {
                            int value = this.GetMainStat_ForSeason2(i);
                            str += GetTooltipEquipItemMainStat_ForSeason2(MainStatList[i].statType, value, true);
                        }
                    }

                    if (this.EquipType == EquipType.Gem)
                        return str;

                    str += "\n";

                    if (IsEnhancePossibleEquipType)
                    {
                        string smeltOption = CorgiStaticStringData.Instance.GetString(LangStringType.itemInfo, "smeltOption");
                        str += CorgiString.Format("{0}{1} {2}/15{3}", CorgiColor.BBC_COLOR_LIGHT_GREY, smeltOption, SmeltCount, CorgiColor.BBC_COLOR_WHITE);
                        str += "\n";
                    }

                    // 추가 정보 세팅 //
                    for (int i = 0; i < SubStatList.Count; i++)
                    {
                        if (SubStatList[i] != null)
                        {
                            int subStatValue = GetSmeltSubStat(null, SubStatList[i]);
                            str += GetTooltipEquipItemStat(SubStatList[i].statType, SubStatList[i].smeltCount, subStatValue, true);
                        }
                    }
                }
                else
                {
                    // main stat
                    bool bCompare = false;

                    List<int> compareTarget = new List<int>();
                    compareTarget.Clear();

                    for (int i = 0; i < MainStatList.Count; i++ )
                    {
                        if (MainStatList[i] != null)
                        {
                            bCompare = false;

                            // Against a season 1 item, only stats that the older item has with a
                            // positive value are compared, using this item's summed season 2 total
                            // for that type.
                            if (equipItem.IsSeason1 == true)    // season1 의 발린 장비인 경우
                            {
                                // GetStat_ForSeason2 also counts sub-option and luxury values of
                                // the same type. Armor has no branch here, so an armour main stat
                                // against a season 1 item falls through to the single-item line
                                // below.
                                if (MainStatList[i].statType == StatType.AttackPower && equip.AttackPower > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.AttackPower));
                                    str += GetTooltipEquipItemComparisonStat("AttackPower", value, equip.AttackPower, true);
                                }

                                if (MainStatList[i].statType == StatType.SpellPower && equip.SpellPower > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.SpellPower));
                                    str += GetTooltipEquipItemComparisonStat("SpellPower", value, equip.SpellPower, true);
                                }

                                if (MainStatList[i].statType == StatType.SpellResist && equip.SpellResist > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.SpellResist));
                                    str += GetTooltipEquipItemComparisonStat("SpellResist", value, equip.SpellResist, true);
                                }

                                if (MainStatList[i].statType == StatType.MaxHP && equip.HP > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.MaxHP));
                                    str += GetTooltipEquipItemComparisonStat("HP", value, equip.HP, true);
                                }

                                if (MainStatList[i].statType == StatType.HPRegen && equip.HPRegen > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.HPRegen));
                                    str += GetTooltipEquipItemComparisonStat("HPRegen", value, equip.HPRegen, true);
                                }

                                if (MainStatList[i].statType == StatType.CritRating && equip.CritRating > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.CritRating));
                                    str += GetTooltipEquipItemComparisonStat("CritRating", value, equip.CritRating, true);
                                }

                                if (MainStatList[i].statType == StatType.LuckRating && equip.LuckRating > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.LuckRating));
                                    str += GetTooltipEquipItemComparisonStat("LuckRating", value, equip.LuckRating, true);
                                }

                                if (MainStatList[i].statType == StatType.Initiative && equip.Initiative > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.Initiative));
                                    str += GetTooltipEquipItemComparisonStat("Initiative", value, equip.Initiative, true);
                                }
                                if (MainStatList[i].statType == StatType.PowerRegen && equip.PowerRegen > 0)
                                {
                                    bCompare = true;

                                    int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetStat_ForSeason2(StatType.PowerRegen));
                                    str += GetTooltipEquipItemComparisonStat("PowerRegen", value, equip.PowerRegen, true);
                                }

                            }
                            else
                            {
                                // Main stats are matched by type. Each matched index of the other
                                // item is recorded so it is not listed again below. A type that
                                // appears twice there yields two lines.
                                for (int j = 0; j < equipItem.MainStatList.Count; j++)
                                {
                                    if (equipItem.MainStatList[j].statType == MainStatList[i].statType)
                                    {
                                        int value = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, this.GetMainStat_ForSeason2(i));
                                        // The comparison value is read from the other item's Equip
                                        // instance through GetStat, not from that item's
                                        // MainStatList entry.
                                        int comparisonValue = equip.GetStat(MainStatList[i].statType);
                                        str += GetTooltipEquipItemComparisonMainStat(MainStatList[i].statType, value, comparisonValue, true);
                                        compareTarget.Add(j);
                                        bCompare = true;
                                    }
                                }
                            }

                            // A main stat with no counterpart is listed alone, without growth
                            // compensation.
                            if (bCompare == false)
                            {
                                int value = this.GetMainStat_ForSeason2(i);
                                str += GetTooltipEquipItemMainStat_ForSeason2(MainStatList[i].statType, value, true);
                            }
                        }
                    }

                    compareTarget.Sort();

                    bool bEqual = false;
                    // This second pass walks the other item's main stats. Any index missing from
                    // compareTarget is a stat this item lacks.
                    for (int i = 0; i < equipItem.MainStatList.Count; ++i )
                    {
                        // main 비교 탆에 뒤에 추가되는것 체크
                        bEqual = false;

                        for (int j = 0; j < compareTarget.Count; j++ )
                        {
                            if (compareTarget[j] == i)
                            {
                                bEqual = true;
                            }
                        }

                        // Main stats that only the other item has are listed with 0 for this item,
                        // so they appear as a full loss.
                        if (bEqual == false)
                        {
                            StatType statType = equipItem.MainStatList[i].statType;
                            int comparisonValue = equipItem.GetMainStat_ForSeason2(i);

                            str += GetTooltipEquipItemComparisonMainStat(statType, 0, comparisonValue, true);

                        }

                    }

                    if (this.EquipType == EquipType.Gem)
                        return str;

                    // submain stat
                    str += "\n";

                    if (IsEnhancePossibleEquipType)
                    {
                        string smeltOption = CorgiStaticStringData.Instance.GetString(LangStringType.itemInfo, "smeltOption");
                        str += CorgiString.Format("{0}{1} {2}/15{3}", CorgiColor.BBC_COLOR_LIGHT_GREY, smeltOption, SmeltCount, CorgiColor.BBC_COLOR_WHITE);
                        str += "\n";
                    }

                    compareTarget.Clear();

                    for (int i = 0; i < SubStatList.Count; i++)
                    {
                        // myValue combines the level-based sub-stat value with growth scaling for
                        // this character. The loop below pairs it with every same-type slot on the
                        // other item, so duplicate types there produce several lines.
                        int myValue = GetSmeltSubStat(charInst, SubStatList[i]);
                        myValue = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, myValue);

                        if (SubStatList[i] != null)
                        {
                            bCompare = false;

                            for (int j = 0; j < equipItem.SubStatList.Count; j++)
                            {
                                if (equipItem.SubStatList[j].statType == SubStatList[i].statType)
                                {
                                    int comparisonValue = GetSmeltSubStat(charInst, equipItem.SubStatList[j]);
                                    // The other item's matched sub stats are scaled against that
                                    // item's own GrowthMaxLevel.
                                    comparisonValue = DoCompenstate_ForSeason2(charInst.Level, equipItem.GrowthMaxLevel, comparisonValue);

                                    str += GetTooltipEquipItemComparisonSubStat(SubStatList[i].statType, myValue, comparisonValue, true);
                                    compareTarget.Add(j);
                                    bCompare = true;
                                }
                            }

                            if (bCompare == false)
                            {
                                str += GetTooltipEquipItemStat(SubStatList[i].statType, -1, myValue, true);
                            }
                        }

                    }

                    compareTarget.Sort();
                    for (int i = 0; i < equipItem.SubStatList.Count; ++i)
                    {
                        // main 비교 탆에 뒤에 추가되는것 체크
                        bEqual = false;

                        for (int j = 0; j < compareTarget.Count; j++)
                        {
                            if (compareTarget[j] == i)
                            {
                                bEqual = true;
                            }
                        }

                        if (bEqual == false)
                        {
                            int comparisonValue = GetSmeltSubStat(charInst, equipItem.SubStatList[i]);
                            comparisonValue = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, comparisonValue);

                            // Empty sub-option slots (StatType.None) on the other item are
                            // skipped.
                            if (equipItem.SubStatList[i].statType != StatType.None)
                                str += GetTooltipEquipItemComparisonSubStat(equipItem.SubStatList[i].statType, 0, comparisonValue, true);

                        }


                    }
                }


            }



            return str;
        }

        /// <summary>
        /// Season 1 enhancement preview. Each line compares stats one level higher against the
        /// current ones.
        /// </summary>
        public string GetTooltipEquipEnhance_ForSeason1(CharacterItem inCharInst)
        {
            CharacterItem charInst = inCharInst;
            string str = null;

            // Without an explicit character, the owner of the equipped instance is used.
            if (charInst == null && this.Equip != null)
            {
                charInst = this.Equip.Owner;
            }

            if (charInst == null)
            {
                // The left value is the next enhancement level (_n) and the right value is the
                // current one, so the difference shows the gain of one more level.
                str += GetTooltipEquipItemComparisonStat("AttackPower", this.AttackPower_n, this.AttackPower, true);
                str += GetTooltipEquipItemComparisonStat("ArmorRating", this.Armor_n, this.Armor, true);
                str += GetTooltipEquipItemComparisonStat("SpellPower", this.SpellPower_n, this.SpellPower, true);
                str += GetTooltipEquipItemComparisonStat("SpellResist", this.SpellResist_n, this.SpellResist, true);
                str += GetTooltipEquipItemComparisonStat("HP", this.HP_n, this.HP, true);
                str += GetTooltipEquipItemComparisonStat("HPRegen", this.HPRegen_n, this.HPRegen, true);
                str += GetTooltipEquipItemComparisonStat("CritRating", this.CritRating_n, this.CritRating, true);
                str += GetTooltipEquipItemComparisonStat("LuckRating", this.LuckRating_n, this.LuckRating, true);
                str += GetTooltipEquipItemComparisonStat("Initiative", this.Initiative_n, this.Initiative, true);
                str += GetTooltipEquipItemComparisonStat("PowerRegen", this.PowerRegen_n, this.PowerRegen, false);
            }
            else
            {
                // The previewed and current values pass through the same curve, so growth
                // compensation applies to both sides alike.
                str += GetTooltipEquipItemComparisonStat("AttackPower", DoCompenstate_ForSeason1(charInst, StatType.AttackPower, this.AttackPower_n), DoCompenstate_ForSeason1(charInst, StatType.AttackPower, this.AttackPower), true);
                str += GetTooltipEquipItemComparisonStat("ArmorRating", DoCompenstate_ForSeason1(charInst, StatType.Armor, this.Armor_n), DoCompenstate_ForSeason1(charInst, StatType.Armor, this.Armor), true);
                str += GetTooltipEquipItemComparisonStat("SpellPower", DoCompenstate_ForSeason1(charInst, StatType.SpellPower, this.SpellPower_n), DoCompenstate_ForSeason1(charInst, StatType.SpellPower, this.SpellPower), true);
                str += GetTooltipEquipItemComparisonStat("SpellResist", DoCompenstate_ForSeason1(charInst, StatType.SpellResist, this.SpellResist_n), DoCompenstate_ForSeason1(charInst, StatType.SpellResist, this.SpellResist), true);
                str += GetTooltipEquipItemComparisonStat("HP", DoCompenstate_ForSeason1(charInst, StatType.MaxHP, this.HP_n), DoCompenstate_ForSeason1(charInst, StatType.MaxHP, this.HP), true);
                str += GetTooltipEquipItemComparisonStat("HPRegen", DoCompenstate_ForSeason1(charInst, StatType.HPRegen, this.HPRegen_n), DoCompenstate_ForSeason1(charInst, StatType.HPRegen, this.HPRegen), true);
                str += GetTooltipEquipItemComparisonStat("CritRating", DoCompenstate_ForSeason1(charInst, StatType.CritRating, this.CritRating_n), DoCompenstate_ForSeason1(charInst, StatType.CritRating, this.CritRating), true);
                str += GetTooltipEquipItemComparisonStat("LuckRating", DoCompenstate_ForSeason1(charInst, StatType.LuckRating, this.LuckRating_n), DoCompenstate_ForSeason1(charInst, StatType.LuckRating, this.LuckRating), true);
                str += GetTooltipEquipItemComparisonStat("Initiative", DoCompenstate_ForSeason1(charInst, StatType.Initiative, this.Initiative_n), DoCompenstate_ForSeason1(charInst, StatType.Initiative, this.Initiative), true);
                str += GetTooltipEquipItemComparisonStat("PowerRegen", DoCompenstate_ForSeason1(charInst, StatType.PowerRegen, this.PowerRegen_n), DoCompenstate_ForSeason1(charInst, StatType.PowerRegen, this.PowerRegen), true);
            }
            return str;
        }

        /// <summary>
        /// Shown at maximum enhancement, where there is no next level to compare.
        /// </summary>
        public string GetTooltipEquipEnhanceMax_ForSeason1()
        {
            // Each nonzero stat is tagged "(Max)". PowerRegen is last and gets no newline.
            string str = null;
            str += GetTooltipEquipItemStatEnhanceMax("AttackPower", this.AttackPower, true);
            str += GetTooltipEquipItemStatEnhanceMax("ArmorRating", this.Armor, true);
            str += GetTooltipEquipItemStatEnhanceMax("SpellPower", this.SpellPower, true);
            str += GetTooltipEquipItemStatEnhanceMax("SpellResist", this.SpellResist, true);
            str += GetTooltipEquipItemStatEnhanceMax("HP", this.HP, true);
            str += GetTooltipEquipItemStatEnhanceMax("HPRegen", this.HPRegen, true);
            str += GetTooltipEquipItemStatEnhanceMax("CritRating", this.CritRating, true);
            str += GetTooltipEquipItemStatEnhanceMax("LuckRating", this.LuckRating, true);
            str += GetTooltipEquipItemStatEnhanceMax("Initiative", this.Initiative, true);
            str += GetTooltipEquipItemStatEnhanceMax("PowerRegen", this.PowerRegen, false);

            return str;
        }

        /// <summary>
        /// For example, "AttackPower" with 120 gives the localized name, two spaces, "+120" and a
        /// newline.
        /// </summary>
        private string GetTooltipEquipItemStat_ForSeason1(string statName, int statValue, bool newLine)
        {
            // A zero stat produces no line. Negative values print without a "+" sign.
            if (statValue == 0)
                return string.Empty;

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);
            str = CorgiString.Format("{0}  {1}{2}{3}", str, statValue <= 0 ? string.Empty : "+", statValue, !newLine ? string.Empty : "\n");
            // Growth items are wrapped in cyan so their scaled values stand out.
            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        private string GetTooltipEquipItemStat(StatType statType, int smeltValue, int statValue, bool newLine)
        {
            if (statValue == 0)
                return string.Empty;

            // Enum names double as string-table keys, with Armor mapped to the ArmorRating key.
            string statName = statType.ToString();

            if (statType == StatType.Armor)
                statName = "ArmorRating";

            string smeltStr = string.Empty;
            // A smeltValue of -1 suppresses the "(+n)" smelt count. The comparison tooltip passes
            // -1 for sub stats the other item lacks.
            if(this.IsEnhancePossibleEquipType && smeltValue > -1)
            {
                smeltStr = CorgiString.Format("(+{0})", smeltValue);
            }

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);

            if(statType == StatType.BlockRatingRatio || statType == StatType.DodgeRatingRatio)
            {
                // Block and dodge ratios are stored in tenths of a percent, so 25 shows as
                // "+2.5%".
                float realValue = statValue * 0.1f;
                str = CorgiString.Format("{0}  {1}{2}%{3}", str, statValue <= 0 ? string.Empty : "+", realValue, !newLine ? string.Empty : "\n");
            }
            else
            {
                // For example, CritRating with smelt count 2 and value 15 gives the name, " (+2)
                // +15" and a newline. A hidden smelt count leaves two spaces before the sign.
                str = CorgiString.Format("{0} {1} {2}{3}{4}", str, smeltStr, statValue <= 0 ? string.Empty : "+", statValue, !newLine ? string.Empty : "\n");
            }
            
            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        /// <summary>
        /// Same layout as the sub-stat line but with no smelt count. The value is formatted through
        /// a float, so whole numbers print without decimals.
        /// </summary>
        private string GetTooltipEquipItemMainStat_ForSeason2(StatType statType, int statValue, bool newLine)
        {
            if (statValue == 0)
                return string.Empty;

            string statName = statType.ToString();

            if (statType == StatType.Armor)
                statName = "ArmorRating";

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);
            
            float realValue = statValue;
            if (statType == StatType.BlockRatingRatio || statType == StatType.DodgeRatingRatio)
            {
                realValue = statValue * 0.1f;
                str = CorgiString.Format("{0}  {1}{2}%{3}", str, statValue <= 0 ? string.Empty : "+", realValue, !newLine ? string.Empty : "\n");
            }
            else
                str = CorgiString.Format("{0}  {1}{2}{3}", str, statValue <= 0 ? string.Empty : "+", realValue, !newLine ? string.Empty : "\n");

            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        private string GetTooltipEquipItemStatEnhanceMax(string statName, int statValue, bool newLine)
        {
            if (statValue == 0)
                return string.Empty;

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);
            str = CorgiString.Format("{0}  {1}{2} (Max){3}", str, statValue <= 0 ? string.Empty : "+", statValue, !newLine ? string.Empty : "\n");
            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        /// <summary>
        /// For example, 0 against 30, for a stat only the other item has, shows 0 followed by a red
        /// "(-30)".
        /// </summary>
        private string GetTooltipEquipItemComparisonMainStat(StatType statType, int statValue, int comparisonValue, bool newLine)
        {
            // A stat that is zero on both items is left out entirely.
            if (statValue == 0 && comparisonValue == 0)
                return string.Empty;

            string statName = statType.ToString();

            if (statType == StatType.Armor)
                statName = "ArmorRating";

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);
            // The difference is this item minus the compared one. Green "(+20)" for 120 vs 100,
            // white "(+0)" when equal, red "(-10)" for 90 vs 100. The absolute value is printed
            // after the sign.
            string colorStr = (statValue - comparisonValue) <= 0 ? ((statValue - comparisonValue) != 0 ? "[FF0000](-" : "[FFFFFF](+") : "[00FF00](+";
            string resultValueStr = colorStr + System.Math.Abs(statValue - comparisonValue) + ")[-]";
            str = CorgiString.Format("{0} : {1}  {2}{3}", str, statValue, resultValueStr, !newLine ? string.Empty : "\n");
            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        /// <summary>
        /// Uses the same format and colouring as the main-stat comparison line.
        /// </summary>
        private string GetTooltipEquipItemComparisonSubStat(StatType statType, int statValue, int comparisonValue, bool newLine)
        {
            if (statValue == 0 && comparisonValue == 0)
                return string.Empty;

            string statName = statType.ToString();

            if (statType == StatType.Armor)
                statName = "ArmorRating";

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);
            string colorStr = (statValue - comparisonValue) <= 0 ? ((statValue - comparisonValue) != 0 ? "[FF0000](-" : "[FFFFFF](+") : "[00FF00](+";
            string resultValueStr = colorStr + System.Math.Abs(statValue - comparisonValue) + ")[-]";
            str = CorgiString.Format("{0} : {1}  {2}{3}", str, statValue, resultValueStr, !newLine ? string.Empty : "\n");
            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        /// <summary>
        /// Takes a string key instead of a StatType. It is used by the season 1 lines and by the
        /// season 1 fallback inside season 2 comparisons.
        /// </summary>
        private string GetTooltipEquipItemComparisonStat(string statName, int statValue, int comparisonValue, bool newLine)
        {
            if (statValue == 0 && comparisonValue == 0)
                return string.Empty;

            string str = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, statName);
            string colorStr = (statValue - comparisonValue) <= 0 ? ((statValue - comparisonValue) != 0 ? "[FF0000](-" : "[FFFFFF](+") : "[00FF00](+";
            string resultValueStr = colorStr + System.Math.Abs(statValue - comparisonValue) + ")[-]";
            str = CorgiString.Format("{0} : {1}  {2}{3}", str, statValue, resultValueStr, !newLine ? string.Empty : "\n");
            if (IsGrowthItem == true)
            {
                str = CorgiString.Format("{0}{1}{2}", CorgiColor.BBC_COLOR_CYAN, str, CorgiColor.BBC_COLOR_END);
            }
            return str;
        }

        /// <summary>
        /// An index past the end returns an empty string rather than throwing.
        /// </summary>
        public string GetTooltipMainStatDesc_ForSeason2(int index)
        {
            string str = string.Empty;
            if (MainStatList.Count <= index)
                return str;

            if (MainStatList[index] != null)
                str = GetTooltipEquipItemMainStat_ForSeason2(MainStatList[index].statType, this.GetMainStat_ForSeason2(index), false);

            return str;
        }

        /// <summary>
        /// index must be within SubStatList, which holds three entries after Load(JSONObject).
        /// Yellow marks the highlighted option.
        /// </summary>
        public string GetTooltipSubStatDesc(int index, bool isColor = false)
        {
            // Prints the localized type name and the smelt count, but not the stat value. Unlike
            // the stat-line helpers, Armor is not mapped to the ArmorRating key here.
            string str = string.Empty;

            string statStr = string.Empty;
            statStr = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, SubStatList[index].statType.ToString());
            str = CorgiString.Format("{0} {1}(+{2})", statStr, !isColor ? CorgiColor.BBC_COLOR_WHITE : CorgiColor.BBC_COLOR_YELLOW, SubStatList[index].smeltCount);
            return str;
        }

        public string GetTooltipSubStatValueDesc(int index)
        {
            string str = string.Empty;

            string statStr = string.Empty;
            statStr = CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, SubStatList[index].statType.ToString());
            // Without a character, the unscaled base is used.
            int subStatValue = GetSmeltSubStat(null, SubStatList[index]);
            // For example, base 40 with smelt values [5, 10] prints the name followed by "+46".
            str = CorgiString.Format("{0} +{1}", statStr, subStatValue);
            return str;
        }

        /// <summary>
        /// Lists at most four character types, skipping None. A null list returns null.
        /// </summary>
        string GetTooltipEnableCharacter()
        {
            if (_spec.enableChar != null)
            {
                string enableCharStr = string.Empty;
                int count = 0;

                foreach (CharacterType charType in _spec.enableChar)
                {
                    if (count >= 4)
                        break;

                    if (charType != CharacterType.None)
                    {
                        // Each name is followed by two spaces, so the string ends with trailing
                        // spaces before the closing tag.
                        enableCharStr = enableCharStr + CharacterItem.GetCharName(charType) + "  ";
                        ++count;
                    }
                }

                return CorgiColor.BBC_COLOR_MUSTARD + enableCharStr + CorgiColor.BBC_COLOR_END;
            }

            return null;
        }

        public void SetCopyRandomStat_ForSeason1(EquipItem baseEquipItem)
        {
            // Copies the id and the rolled offsets only. Enhancement, smelting, jewel and binding
            // state are not copied. The regen offset is copied already ratio-scaled, so it is not
            // scaled a second time.
            _id = baseEquipItem.Id;

            _attackPowerRnd = baseEquipItem.GetRandomStatValue(StatType.AttackPower);
            _armorRnd = baseEquipItem.GetRandomStatValue(StatType.Armor);
            _spellPowerRnd = baseEquipItem.GetRandomStatValue(StatType.SpellPower);
            _spellResistRnd = baseEquipItem.GetRandomStatValue(StatType.SpellResist);
            _hpRnd = baseEquipItem.GetRandomStatValue(StatType.MaxHP);
            _hpRegenRnd = baseEquipItem.GetRandomStatValue( StatType.HPRegen );
            _critRatingRnd = baseEquipItem.GetRandomStatValue( StatType.CritRating );
            _luckRatingRnd = baseEquipItem.GetRandomStatValue(StatType.LuckRating);
            _initiativeRnd = baseEquipItem.GetRandomStatValue(StatType.Initiative);
            _powerRegenRnd = baseEquipItem.GetRandomStatValue(StatType.PowerRegen);
        }

        /// <summary>
        /// The ratio uses the lower of the character level and the ceiling, so characters above the
        /// ceiling get the full value. For example, level 80 with ceiling 60 gives 60 / 60 = 1.0.
        /// </summary>
        private int DoCompenstate_ForSeason2(int charLevel, int equipLevel, int input)
        {
            if (IsGrowthItem == false)
                return input;

            // Stats shrink linearly until the character reaches the item's growth ceiling.
            // Character level 30 with ceiling 60 halves them: 100 × 0.5 + 0.5 becomes 50.
            // Non-growth items pass through unchanged.
            float compenstate = System.Math.Min((float)charLevel, (float)equipLevel) / equipLevel;
            int result = (int)(input * compenstate + 0.5f);

            return result;
        }

        /// <summary>
        /// Season 1 compensation picks a curve by stat type. Only growth items are scaled, and then
        /// charInst must not be null.
        /// </summary>
        public int DoCompenstate_ForSeason1(CharacterItem charInst, StatType statType, int input)
        {
            if (IsGrowthItem == false)
                return input;

            // AttackPower and SpellPower share one curve. Every type not listed here, HP included,
            // uses the plain level-ratio curve.
            if (statType == StatType.AttackPower || statType == StatType.SpellPower)
            {
                return DoCompenstateMainStat(charInst, input);
            }
            else if (statType == StatType.Armor)
            {
                return DoCompenStateArmorStat(charInst, input);
            }
            else if (statType == StatType.SpellResist)
            {
                return DoCompenStateSpellResistStat(charInst, input);
            }
            return DoCompenStateEtcStat(charInst, input);
        }

        /// <summary>
        /// Returns the stored base plus the sum of smelt percentages. For growth items below their
        /// caps, those percentages apply to a base taken from the level table for the character's
        /// level.
        /// </summary>
        private int GetSmeltSubStat(CharacterItem charInst, SubStatInfo subInfo)
        {
            int baseStatValue = 0;
            int increaseValue = 0;


            // Non-growth items ignore the character entirely and always use the stored base.
            if (IsGrowthItem == false)
            {
                baseStatValue = subInfo.BaseStatValue;
            }
            else
            {
                if (charInst != null)
                {
                    int charlevel = charInst.Level;
                    // At the character's cap, or at or above the item's growth ceiling, the stored
                    // base is used instead of the level table.
                    if (charlevel == charInst.MaxLevel || charlevel >= GrowthMaxLevel)
                    {
                        baseStatValue = subInfo.BaseStatValue;
                    }
                    else
                    {
                        // For example, a level 20 character whose table base is 20, with values
                        // [10, 10], gets an increase of 2 + 2. A stored base of 40 is still
                        // returned on top, giving 44.
                        baseStatValue = CorgiLogicHelper.GetSubBaseStatByLevel(subInfo.statType, charInst.Level);
                    }
                }
                else
                {
                    baseStatValue = subInfo.BaseStatValue;
                }

                // A level-table result of 0 falls back to the item's own base value, so the
                // increase never collapses to zero just because the table has no row.
                if (baseStatValue == 0)
                    baseStatValue = subInfo.BaseStatValue;
            }

            if (subInfo.statValueList != null && subInfo.statValueList.Count > 0)
            {
                for (int i = 0; i < subInfo.statValueList.Count; i++)
                {
                    // Each percentage step is truncated on its own before summing. Base 40 with
                    // values [5, 10] gives 2 + 4 = 6. Base 30 with [5, 5] gives 1 + 1 = 2, not 3.
                    increaseValue += (int)(baseStatValue * (subInfo.statValueList[i] * 0.01f));
                }
            }

            // The level-scaled base above only drives the percentage increase. The returned base
            // is always the unscaled BaseStatValue, so a growth item's base part does not shrink
            // with character level.
            return subInfo.BaseStatValue + increaseValue;
        }



        private int DoCompenstateMainStat(CharacterItem charInst, int input)
        {
            int charlevel = charInst.Level;
            // Full value at the character's level cap or once the character reaches the item
            // level. The same rule holds for the other three curves.
            if (charInst.Level == charInst.MaxLevel)
            {
                return input;
            }

            // Compares against EquipLevel, not GrowthMaxLevel, unlike the season 2 scaling. All
            // four season 1 curves do the same.
            if (charlevel >= EquipLevel)
            {
                return input;
            }

            // Character level 10, item level 20, input 100: 14 / 24 × 100 = 58.3, which becomes
            // 58.
            int result = (int)((charlevel + 4) / (float)(EquipLevel + 4) * (float)input + 0.5f);
            return result;
        }

        private int DoCompenStateArmorStat(CharacterItem charInst, int input)
        {
            int charlevel = charInst.Level;
            if (charInst.Level == charInst.MaxLevel)
            {
                return input;
            }

            if (charlevel >= EquipLevel)
            {
                return input;
            }

            // Character level 10, item level 20, input 100: 240 / 430 × 100 = 55.8, which rounds
            // to 56. The offsets keep low levels from dropping too far.
            int result = (int)((19 * charlevel + 50) / (float)(19 * EquipLevel + 50) * (float)input + 0.5f);
            return result;
        }

        private int DoCompenStateSpellResistStat(CharacterItem charInst, int input)
        {
            int charlevel = charInst.Level;
            if (charInst.Level == charInst.MaxLevel)
            {
                return input;
            }

            if (charlevel >= EquipLevel)
            {
                return input;
            }

            // Character level 10, item level 20, input 100: 27 / 47 × 100 = 57.4, which becomes
            // 57.
            int result = (int)((2 * charlevel + 7) / (float)(2 * EquipLevel + 7) * (float)input + 0.5f);
            return result;
        }

        private int DoCompenStateEtcStat(CharacterItem charInst, int input)
        {
            int charlevel = charInst.Level;
            if (charInst.Level == charInst.MaxLevel)
            {
                return input;
            }

            if (charlevel >= EquipLevel)
            {
                return input;
            }

            // Plain level ratio: character level 10 at item level 20 halves the stat.
            int result = (int)((charlevel / (float)EquipLevel) * (float)input + 0.5f);

            // A positive stat never rounds down to zero. Input 1 at level 1 of 20 gives 0.55,
            // which becomes 0 and is raised to 1.
            if (result == 0 && input > 0)
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Sets offsets by camel-case keys that match the spec field names rather than the saved
        /// "...Rnd" keys. The hpRegen value is stored as given, without the ratio that
        /// Load(JSONObject) applies.
        /// </summary>
        public void SetStatValue_ForSubStory(string key, int value)
        {
            // Keys are matched case-sensitively and unknown keys are ignored. Only the rolled
            // offset is set, so the spec base is still added on top.
            switch (key)
            {
                case "attackPower":         _attackPowerRnd = value;        break;
                case "spellPower":          _spellPowerRnd = value;         break;
                case "armor":               _armorRnd = value;              break;
                case "spellResist":         _spellResistRnd = value;        break;
                case "hp":                  _hpRnd = value;                 break;
                case "hpRegen":             _hpRegenRnd = value;            break;
                case "powerRegen":          _powerRegenRnd = value;         break;
                case "critRating":          _critRatingRnd = value;         break;
                case "luckRating":          _luckRatingRnd = value;         break;
                case "initiative":          _initiativeRnd = value;         break;
            }
        }

        /// <summary>
        /// Mirrors GetTooltipSetItemEquipInfo, but reads _trinketSet and checks worn pieces with
        /// HasTrinketSetEquipItem. Returns null when there is no trinket set.
        /// </summary>
        public string GetTooltipSetItemTrinketInfo(CharacterItem charItem)
        {
            string str = null;

            // _trinketSet exists exactly when _trinketSetCode > 0. This set only lists 2- and
            // 3-piece bonuses.
            if (_trinketSetCode > 0)
            {
                str += CorgiColor.BBC_COLOR_MUSTARD + "<" + _trinketSet.GetSetName() + ">" + CorgiColor.BBC_COLOR_END;
                str += "\n";

                int count = 0;
                int j = 0;
                // Slots are checked in the same fixed order as the equipment set: weapon, armour,
                // cloak, helmet, glove, boots, then gem.
                if (_trinketSet.IsSetSlot(EquipType.Weapon))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Weapon, _trinketSet.Code) == false)
                    {
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setWeapon");
                    }
                    else
                    {
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setWeapon");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.IsSetSlot(EquipType.Armor))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Armor, _trinketSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setArmor");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setArmor");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.IsSetSlot(EquipType.Cloak))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Cloak, _trinketSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setCloak");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setCloak");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.IsSetSlot(EquipType.Helmet))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Helmet, _trinketSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setHelmet");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setHelmet");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.IsSetSlot(EquipType.Glove))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Glove, _trinketSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setGlove");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setGlove");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.IsSetSlot(EquipType.Boots))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Boots, _trinketSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setBoots");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setBoots");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.IsSetSlot(EquipType.Gem))
                {
                    if (charItem == null || charItem.HasTrinketSetEquipItem(EquipType.Gem, _trinketSet.Code) == false)
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setTrinket");
                    }
                    else
                    {
                        if (j > 0)
                            str += " / ";

                        str += CorgiColor.BBC_COLOR_MUSTARD;
                        str += CorgiStaticStringData.Instance.GetString(LangStringType.equipInfo, "setTrinket");
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                        count++;
                    }

                    j++;
                }

                if (_trinketSet.GetSet2Desc() != null)
                {
                    str += "\n\n";

                    // For example, two worn trinket-set pieces light the 2-piece bonus and leave
                    // the 3-piece bonus grey.
                    if (count >= 2)
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                    else
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;

                    str += CorgiString.Format(GameDataString.GetString("SetItemEffect"), 2);
                    str += _trinketSet.GetSet2Desc();
                    str += CorgiColor.BBC_COLOR_END;
                }

                if (_trinketSet.GetSet3Desc() != null)
                {
                    str += "\n\n";

                    if (count >= 3)
                        str += CorgiColor.BBC_COLOR_MUSTARD;
                    else
                        str += CorgiColor.BBC_COLOR_LIGHT_GREY;
                    str += CorgiString.Format(GameDataString.GetString("SetItemEffect"), 3);
                    str += _trinketSet.GetSet3Desc();
                    str += CorgiColor.BBC_COLOR_END;
                }
            }

            return str;
        }

        /// <summary>
        /// Total for one stat type. It adds enhanced main stats and sub-options computed for the
        /// bound character, applies growth scaling, then adds luxury values.
        /// </summary>
        public int GetStat_ForSeason2(StatType statType)
        {
            int stat = 0;
            // Duplicate stat types in either list are summed, not replaced.
            for (int i = 0; i < MainStatList.Count; ++i)
            {
                if (MainStatList[i].statType == statType)
                {
                    stat += GetMainStat_ForSeason2(i);
                }
            }

            for (int i = 0; i < SubStatList.Count; ++i )
            {
                if (SubStatList[i].statType == statType)
                {
                    // Sub-options use the bound character, or null when unbound, to choose between
                    // the level table and the stored base.
                    stat += GetSmeltSubStat(GetBindCharacter(), SubStatList[i]);
                }
            }

            // Growth scaling uses the bound character as its reference. An unbound growth item
            // reports its full value here.
            if (IsGrowthItem == true && GetBindCharacter() != null)
            {
                CharacterItem charInst = GetBindCharacter();
                stat = DoCompenstate_ForSeason2(charInst.Level, GrowthMaxLevel, stat);
            }

            // Luxury stats are added after growth compensation, so they are never scaled down by
            // character level.
            for (int i = 0; i < LuxuryStatList.Count; ++i)
            {
                if (LuxuryStatList[i].statType == statType)
                {
                    stat += LuxuryStatList[i].statValue;
                }
            }

            return stat;
        } // GetStat_ForSeason2()

        /// <summary>
        /// An index past the end returns 0. Enhancement is added only from level 1 upward.
        /// </summary>
        public int GetMainStat_ForSeason2(int index)
        {
            if (MainStatList.Count <= index)
                return 0;

            int increaseValue = 0;
            if (IntensionCount > 0)
            {
                // The enhancement bonus comes from a helper keyed by sub-type, stat type, item
                // level and enhancement count. It is added to the stored base on every read.
                increaseValue = CorgiLogicHelper.GetEquipEnhanceStat_ForSeason2(EquipSubType, MainStatList[index].statType, EquipLevel, IntensionCount);
            }
            return MainStatList[index].statValue + increaseValue;
        }

        /// <summary>
        /// Same as GetMainStat_ForSeason2 but at a caller-given enhancement level, used for
        /// previews.
        /// </summary>
        public int GetEnhanceMainStat_ForSeason2(int index, int intention)
        {
            // For example, previewing the next level on a +5 item passes intention 6. Intention 0
            // or less returns the base alone.
            if (MainStatList.Count <= index)
                return 0;

            int increaseValue = 0;
            if (intention > 0)
            {
                increaseValue = CorgiLogicHelper.GetEquipEnhanceStat_ForSeason2(EquipSubType, MainStatList[index].statType, EquipLevel, intention);
            }
            return MainStatList[index].statValue + increaseValue;
        }

        /// <summary>
        /// Turns the parallel name and value lists from a luxury row into flat stats or passive
        /// skill codes.
        /// </summary>
        void SetLuxuryStatList(EquipType type, List<string> statNameList, List<long> statValueList)
        {
            // Both lists are rebuilt from scratch, so calling this twice never duplicates entries.
            _luxuryPassiveList.Clear();
            LuxuryStatList.Clear();

            // statValueList must be at least as long as statNameList, or the indexer throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < statNameList.Count; ++i )
            {
                string statType = statNameList[i];
                long statValue = statValueList[i];

                // Any name containing "passive" (case-sensitive) is taken as a passive skill code,
                // not a stat.
                if (statType.Contains("passive"))
                {
                    // The value, not the name, is stored as the passive skill code.
                    _luxuryPassiveList.Add(statValue);
                }
                else
                {
                    // Enum.Parse ignores case here but throws ArgumentException for a name that is
                    // not a StatType member.
                    StatType stat = (StatType)System.Enum.Parse(typeof(StatType), statType, true);
                    MainStatInfo mainStat = new MainStatInfo();
                    mainStat.statType = stat;
                    // The long value is narrowed to int without a range check.
                    mainStat.statValue = (int)statValue;
                    this.LuxuryStatList.Add(mainStat);
                }
            }
        }
		#endregion
	}
}
