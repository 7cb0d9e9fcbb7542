/*
 * Holds a monster's combat stats, model code, skill codes, pattern code and link monster codes,
 * all read from one JSON row without validity checks. The display name is not stored; the name
 * property fetches it from the localized string table by the unit's code each time it is read.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace Corgi.Spec
{
    /// <summary>
    /// 몬스터 스펙
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class SpecUnitInfo : StaticSpecData
    {
        /// <summary>
        /// unitType is kept as the raw string from the sheet.
        /// </summary>
        [ProtoMember(2)]
        public string unitType;
        /// <summary>
        /// 모델 코드
        /// </summary>
        [ProtoMember(3)]
        public long modelCode;
        /// <summary>
        /// 몬스터 등급
        /// </summary>
		[ProtoMember(4)]
        public int monsterGrade;
        /// <summary>
        /// 공격력
        /// </summary>
		[ProtoMember(5)]
        public int attackPower;
        /// <summary>
        /// 방어력
        /// </summary>
		[ProtoMember(6)]
        public int armor;
        /// <summary>
        /// 주문력
        /// </summary>
		[ProtoMember(7)]
        public int spellPower;
        /// <summary>
        /// 마방
        /// </summary>
		[ProtoMember(8)]
        public int spellResist;
        /// <summary>
        /// hp
        /// </summary>
		[ProtoMember(9)]
        public int hp;
        /// <summary>
        /// 행동력
        /// </summary>
		[ProtoMember(10)]
        public int initiative;
        /// <summary>
        /// 정예 여부
        /// </summary>
		[ProtoMember(11)]
        public bool elite;
        /// <summary>
        /// 스킬 코드
        /// </summary>
		[ProtoMember(12)]
        public long attackCode;
        /// <summary>
        /// 스킬 코드 리스트
        /// </summary>
		[ProtoMember(13)]
        public List<long> skills = new List<long>();
        /// <summary>
        /// 유닛 패턴 코드
        /// </summary>
		[ProtoMember(14)]
        public long unitPatternCode;
        /// <summary>
        /// 합체 가능한 몬스터 코드들
        /// </summary>
		[ProtoMember(15)]
		public List<long> linkMonsters = new List<long>();
		
		public SpecUnitInfo() : base()
        {
            Category = StaticDataCategory.dungeonInfo;
            DataType = StaticDataType.unitInfo;
        }

        public override bool Parse(JSONObject obj)
        {
            unitType = CorgiJson.ParseString(obj, "unitType");
            modelCode = CorgiJson.ParseLong(obj, "modelCode");
            monsterGrade = CorgiJson.ParseInt(obj, "monsterGrade");
            // attackPower is read as long and narrowed to int, so in the default unchecked context
            // a value above int.MaxValue wraps: 2147483648 becomes -2147483648.
            attackPower = (int)CorgiJson.ParseLong(obj, "attackPower");
            armor = CorgiJson.ParseInt(obj, "armor");
            spellPower = CorgiJson.ParseInt(obj, "spellPower");
            spellResist = CorgiJson.ParseInt(obj, "spellResist");
            hp = CorgiJson.ParseInt(obj, "hp");
            initiative = CorgiJson.ParseInt(obj, "initiative");
            elite = CorgiJson.ParseBool(obj, "elite");
            attackCode = CorgiJson.ParseLong(obj, "attackCode");
            // The parsed list replaces the empty list from the field initializer, so the
            // initializer only matters for objects that Parse does not fill.
            skills = CorgiJson.ParseArrayLong(obj, "skills");
            unitPatternCode = CorgiJson.ParseLong(obj, "unitPatternCode");
			linkMonsters = CorgiJson.ParseArrayLong(obj, "linkMonsters");
            return base.Parse(obj);
        }

        public string name
        {
            get
            {
                // Looks up the name column of the unit string table by this unit's code.
                var res = stringTable.GetString(LangStringType.unitInfo, "name", code);
                if (res != null)
                    return res;
                // A fixed fallback string is returned when no localized name exists, so callers
                // never receive null here.
                return "john doh";
            }
        }
    }
}
