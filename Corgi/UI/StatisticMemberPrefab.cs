/*
 * One row of the statistics grid for a single character. SetMemberInfo caches the character, then
 * shows its portrait and all-stage totals. The two record methods sum damage, heal and hit over
 * every non-null party and support character. They then hand each StatisticValue this character's
 * figure together with that sum. SetMemberInfo must run before either record method, since both
 * read the cached character.
 */
using UnityEngine;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class StatisticMemberPrefab : MonoBehaviour
    {
		public CharacterPortraitWidget portrait;
		public StatisticValue damageValue;
		public StatisticValue healValue;
		public StatisticValue hitValue;
        
		/// <summary>
		/// Kept so the dialog's stepper can redraw this row for another stage.
		/// </summary>
		private Corgi.GameLogic.Character _cachedCharacter;
        
		public void SetMemberInfo(Corgi.GameLogic.Character character)
        {
			_cachedCharacter = character;

            portrait.SetCharacterPortrait(character.PortraitName);

			SetTotalMemberRecord();
        }

		public void SetTotalMemberRecord()
		{
			var manager = Singleton<DungeonManager>.Instance;
			if(null == manager)
			{
				return;
			}

			int totalDamage = 0;
			int totalHeal = 0;
			int totalHitDamage = 0;

			// Both lists are summed, matching the rows the dialog builds, so each value is paired
			// with the group total, e.g. 300 of 1200 damage.
			foreach(var member in manager.OriginCharList)
			{
				if(member == null)
					continue;
				
				totalDamage += member.AccDamage;
				totalHeal += member.AccHeal;
				totalHitDamage += member.HitDamage;
			}
			foreach(var member in manager.SubCharList)
			{
				if(member == null)
					continue;
				
				totalDamage += member.AccDamage;
				totalHeal += member.AccHeal;
				totalHitDamage += member.HitDamage;
			}

            damageValue.SetValue(_cachedCharacter.AccDamage, totalDamage);
            healValue.SetValue(_cachedCharacter.AccHeal, totalHeal);
            hitValue.SetValue(_cachedCharacter.HitDamage, totalHitDamage);
		}

		/// <summary>
		/// index is a zero-based stage index. A character with no record at index shows zero.
		/// </summary>
		public void SetTurnMemberRecord(int index)
		{
			var manager = Singleton<DungeonManager>.Instance;
			if(null == manager)
			{
				return;
			}

			int turnDamage = 0;
			int turnHeal = 0;
			int turnHitDamage = 0;

			foreach(var member in manager.OriginCharList)
			{
				if(member == null)
					continue;

				// Characters with fewer than index+1 records add nothing, e.g. index 2 needs at
				// least three records.
				if(member.BattleRecords.Count <= index)
					continue;

				turnDamage += member.BattleRecords[index].AccDamage;
				turnHeal += member.BattleRecords[index].AccHeal;
				turnHitDamage += member.BattleRecords[index].HitDamage;
			}
			foreach(var member in manager.SubCharList)
			{
				if(member == null)
					continue;
				
				if(member.BattleRecords.Count <= index)
					continue;

				turnDamage += member.BattleRecords[index].AccDamage;
				turnHeal += member.BattleRecords[index].AccHeal;
				turnHitDamage += member.BattleRecords[index].HitDamage;
			}

            // The count check keeps a short record list from being read out of range.
            UnitBattleRecordInfo record = _cachedCharacter.BattleRecords.Count > index ? _cachedCharacter.BattleRecords[index] : new UnitBattleRecordInfo();
            damageValue.SetValue(record.AccDamage, turnDamage);
            healValue.SetValue(record.AccHeal, turnHeal);
            hitValue.SetValue(record.HitDamage, turnHitDamage);
		}
	}
}
