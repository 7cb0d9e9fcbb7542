/*
 * Tracks one equipment set and how many of a character's worn pieces count toward it. OnUpdate
 * recounts two separate tallies from the character's equip list: one for set pieces and one for
 * trinket and random-set membership. GetSetEffectList and GetTrinketSetEffectList turn those
 * tallies into effect codes at the 2, 3, 4 and 6 piece thresholds taken from the spec. OnUpdate
 * must run before the effect lists mean anything. The remaining methods read names and
 * descriptions from the loaded spec.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

using Corgi.Spec;


namespace Corgi.GameLogic
{

    [System.Serializable]
    public class EquipSet : GameObject<SpecSetInfo>
    {
        /// <summary>
        /// Both tallies start at 1, below the lowest threshold of 2, so no effects are granted
        /// before OnUpdate has counted.
        /// </summary>
        private int _equipSetcount = 1;
		private int _trinketSetCount = 1;

        public EquipSet()
        {
        }

        override public bool Load(long code)
        {
            if (code <= 0)
            {
                return false;
            }
            SpecSetInfo info =
                (SpecSetInfo)Singleton<CorgiStaticData>.Instance.GetData("setInfo", code);
            if (info == null)
            {
                return false;
            }

            _spec = info;
            return true;
        }

        override public bool InitState()
        {
            return true;
        }


        /// <summary>
        /// A null character resets both tallies to 1, which turns off every effect.
        /// </summary>
        public void OnUpdate(CharacterItem charItem)
        {
			if (charItem == null)
			{
				_equipSetcount = 1;
			    _trinketSetCount = 1;
				return;
			}

			Equip[] equipList = charItem.EquipList;

			int count = 0;
            foreach (Equip equip in equipList)
            {
                if (equip == null) continue;
                EquipItem item = equip.EquipItem;

                // The first tally counts pieces whose set code equals this set's Code.
                if (item.EquipSetCode  == Code)
                {
                    ++count;
                }
            }
            
            _equipSetcount = count;




		    // For the second tally, trinkets match through their trinket set code. Every other
		    // piece counts at most once if any entry of its random set list matches. The break
		    // stops a piece that lists the code twice from counting twice.
		    count = 0;
            foreach ( Equip equip in equipList )
			{
				if ( equip == null ) continue;
				EquipItem item = equip.EquipItem;

			    if (item.EquipType == EquipType.Trinket)
                {
                    if (item.TrinketSetCode == Code)
                    {
                        ++count;
                    }
                }
                else
                {
                    foreach (long setRandomCode in item.SetRandomCodeList)
                    {
                        if (setRandomCode == Code)
                        {
                            ++count;
                            break;
                        }
                    }
                }
			}

		    _trinketSetCount = count;
        }
        
        /// <summary>
        /// The thresholds add up. A tally of 4 gives set2, set3 and set4; a tally of 5 gives the
        /// same list; 6 adds set6. Effect codes of zero or less are left out.
        /// </summary>
        public List<long> GetSetEffectList()
        {
            List<long> effectCodeList = new List<long>();
            if (_equipSetcount >= 2 && _spec.set2 > 0)
            {
                effectCodeList.Add(_spec.set2);
            }

            if (_equipSetcount >= 3 && _spec.set3 > 0)
            {
                effectCodeList.Add(_spec.set3);
            }

            if (_equipSetcount >= 4 && _spec.set4 > 0)
            {
                effectCodeList.Add(_spec.set4);
            }

            if (_equipSetcount >= 6 && _spec.set6 > 0)
            {
                effectCodeList.Add(_spec.set6);
            }

            return effectCodeList;
        }

		/// <summary>
		/// Uses the same set2 to set6 codes and thresholds as GetSetEffectList, but driven by the
		/// trinket tally.
		/// </summary>
		public List<long> GetTrinketSetEffectList()
		{
			List<long> effectCodeList = new List<long>();
            if (_trinketSetCount >= 2 && _spec.set2 > 0)
            {
                effectCodeList.Add(_spec.set2);
            }

            if (_trinketSetCount >= 3 && _spec.set3 > 0)
            {
                effectCodeList.Add(_spec.set3);
            }

            if (_trinketSetCount >= 4 && _spec.set4 > 0)
            {
                effectCodeList.Add(_spec.set4);
            }

            if (_trinketSetCount >= 6 && _spec.set6 > 0)
            {
                effectCodeList.Add(_spec.set6);
            }

            return effectCodeList;
        }

        public string GetSetName()
        {
            return _spec.name;
        }

        public string GetWeaponName()
        {
            return _spec.weaponName;
        }

        public string GetArmorName()
        {
            return _spec.armorName;
        }

        public string GetCloakName()
        {
            return _spec.cloakName;
        }

		public string GetTrinketName()
		{
			return _spec.trinketName;
		}

        /// <summary>
        /// Returns null when the tier has no effect code. Otherwise the description is looked up in
        /// the setInfo string table under the effect code.
        /// </summary>
        public string GetSet2Desc()
        {
            if (_spec.set2 <= 0) return null;
            string desc =
                Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.setInfo, "desc", _spec.set2);
            return desc;
        }

        public string GetSet3Desc()
        {
            if (_spec.set3 <= 0) return null;
            string desc =
                Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.setInfo, "desc", _spec.set3);
            return desc;
        }

        public string GetSet4Desc()
        {
            if (_spec.set4 <= 0) return null;
            string desc =
                Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.setInfo, "desc", _spec.set4);
            return desc;
        }

        public string GetSet6Desc()
        {
            if (_spec.set6 <= 0) return null;
            string desc =
                Singleton<CorgiStaticStringData>.Instance.GetString(
                    LangStringType.setInfo, "desc", _spec.set6);
            return desc;
        }

        /// <summary>
        /// Compares each slot name against the lowercased enum name, for example EquipType.Trinket
        /// gives "trinket". The spec's slot names must therefore be lowercase to match.
        /// </summary>
        public bool IsSetSlot(EquipType type)
        {
            foreach (string setSlot in _spec.setSlot)
            {
                if(setSlot == type.ToString().ToLower())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
