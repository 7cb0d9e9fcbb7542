/*
 * Orders inventory item lists for the UI by chaining Comparison delegates. A public entry picks an
 * ordered list of comparers for the inventory tab and sort choice. SetComparerOrderMapDict then
 * maps each comparer to its successor, and List.Sort runs with the first one. Every comparer
 * decides the pair when it can; on a tie it calls NextComparison with itself, which looks up the
 * successor in the map, and after the last comparer ComparerFinal compares Ids. The list and map
 * are shared instance state rebuilt by each sort call, so they must be filled in that order before
 * sorting; the exp sort also stores ratios and a base code in fields that are read during
 * comparison.
 */
using System;
using System.Collections.Generic;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;
namespace Corgi.UI
{
	public partial class InventorySortingManager : Singleton<InventorySortingManager>
	{
		/// <summary>
		/// School that ComparerIsSameSchool moves to the front. Sorting only reads it and never
		/// sets it, so callers set TargetSkillSchool before any sort choice that uses that
		/// comparer.
		/// </summary>
		protected SkillSchoolType _targetSkillSchool;

		/// <summary>
		/// Comparers in priority order for the current sort. Each sort call clears and refills it,
		/// and index 0 is the one handed to List.Sort.
		/// </summary>
		private List<Comparison<IInventoryItem>> _comparerList = new List<Comparison<IInventoryItem>>();
		/// <summary>
		/// Maps each comparer to the one after it in _comparerList. Lookup with a fresh
		/// method-group delegate works because delegates to the same method on the same instance
		/// compare equal and hash alike.
		/// </summary>
		private Dictionary<Comparison<IInventoryItem>, Comparison<IInventoryItem>> _comparerOrderMapDict = new Dictionary<Comparison<IInventoryItem>, Comparison<IInventoryItem>>();
		/// <summary>
		/// Multipliers read by GetEquipEnhanceS2Exp. They keep the values from the last
		/// SortEquipEnhanceS2Exp call and stay 1 until the first one.
		/// </summary>
		private float _sameEquipRatio = 1f;
		private float _enhanceRatio = 1f;
		/// <summary>
		/// Base equipment code compared in GetEquipEnhanceS2Exp; -1 until SortEquipEnhanceS2Exp
		/// sets it.
		/// </summary>
		private long _baseEquipCode = -1;
		
		public SkillSchoolType TargetSkillSchool
		{
			get { return _targetSkillSchool; }
			set { _targetSkillSchool = value; }
		}

		/// <summary>
		/// Sorts itemList in place using the comparer chain for the tab and sort choice. If the
		/// setup adds no comparer, the list keeps its current order. For example, the Equip tab has
		/// no default case, so an ItemSortType it doesn't name leaves the list untouched.
		/// </summary>
		public void Sort(InventorySortType inventorySortType, ItemSortType sortType, List<IInventoryItem> itemList)
		{
			SetComparerList(inventorySortType, sortType);
			// The successor map must be rebuilt after the list; otherwise ties would follow the
			// chain of the previous sort.
			SetComparerOrderMapDict();

			if (GetFirstComparer() != null)
			{
				itemList.Sort(GetFirstComparer());
			}
		}

		/// <summary>
		/// Sorts equipment by the exp each item yields, highest first, then by EquipType and Code.
		/// It skips SetComparerList and fills the comparer list directly.
		/// </summary>
		public void SortEquipEnhanceS2Exp(long baseEquipCode, List<IInventoryItem> itemList)
		{
			// Config values are divided by 100, so a stored 50 becomes 0.5 and 150 becomes 1.5.
			_sameEquipRatio =
				CorgiStaticData.Instance.GetConfig("sameEquipRatio") / 100f;
			_enhanceRatio =
				CorgiStaticData.Instance.GetConfig("enhanceRatio") / 100f;
			// Stored before sorting because comparers receive only two items and read the base
			// code from this field.
			_baseEquipCode = baseEquipCode;
			
			ClearComparerList();
			AddComparerList(ComparerEquipEnhanceS2ExpHigh);
			AddComparerList(ComparerEquipSlotHigh);
			AddComparerList(ComparerCode);
			
			SetComparerOrderMapDict();

			if (GetFirstComparer() != null)
			{
				itemList.Sort(GetFirstComparer());
			}
		}

		/// <summary>
		/// Computes ceil(materialExp × (1 + IntensionCount × _enhanceRatio)), first multiplied by
		/// _sameEquipRatio when the item's Code equals _baseEquipCode. Example with ratios 0.5 and
		/// 1.25: materialExp 31 and IntensionCount 2 give 31 × 2 = 62; for the same code, 62 × 1.25
		/// = 77.5, which rounds up to 78. A null item or a missing spec gives -1, so that item
		/// ranks below any item with non-negative exp.
		/// </summary>
		private float GetEquipEnhanceS2Exp(EquipItem equipItem)
		{
			if (equipItem != null)
			{
				SpecEquipInfo specInfo = CorgiLogicHelper.GetSpecEquipInfo(equipItem.Code);
				if (specInfo != null)
				{
					float result = specInfo.materialExp * (1 + equipItem.IntensionCount * _enhanceRatio);
					if (equipItem.Code == _baseEquipCode)
					{
						result *= _sameEquipRatio;
					}
					return Mathf.Ceil(result);
				}
			}
			
			return -1;
		}

		/// <summary>
		/// Returns null when the list is empty, and callers then skip sorting.
		/// </summary>
		private Comparison<IInventoryItem> GetFirstComparer()
		{
			if (_comparerList != null && _comparerList.Count > 0)
			{
				return _comparerList[0];
			}

			return null;
		}

		/// <summary>
		/// Links each comparer to the next one in _comparerList. The last comparer gets no entry,
		/// so its ties fall through to ComparerFinal. Example: [New, EtcType, Code, CountHigh]
		/// yields New→EtcType, EtcType→Code and Code→CountHigh. If a comparer appeared twice, only
		/// its first successor would be kept. A list of zero or one comparers leaves the map empty.
		/// Returns false only when either collection is null.
		/// </summary>
		private bool SetComparerOrderMapDict()
		{
			if (_comparerList == null || _comparerOrderMapDict == null)
			{
				return false;
			}

			_comparerOrderMapDict.Clear();
			// Stops at Count - 1 so that i + 1 stays in range.
			for (int i = 0; i < _comparerList.Count - 1; ++i)
			{
				var curComparer = _comparerList[i];
				var nextComparer = _comparerList[i + 1];
				if (!_comparerOrderMapDict.ContainsKey(curComparer))
				{
					_comparerOrderMapDict.Add(curComparer, nextComparer);
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Dispatches on the tab. All, and any tab not named here, use the general list.
		/// </summary>
		private void SetComparerList(InventorySortType inventorySortType, ItemSortType sortType)
		{
			switch (inventorySortType)
			{
				case InventorySortType.Equip:
					SetComparerListEquip(sortType);
					break;
				case InventorySortType.Skill:
					SetComparerListSkill(sortType);
					break;
				case InventorySortType.ETC:
					SetComparerListEtc(sortType);
					break;
				case InventorySortType.All:
				default:
					SetComparerListAll(sortType);
					break;
			}
		}
		
		/// <summary>
		/// Every choice ends with ComparerCode, so items that tie on lock state or Ct are ordered
		/// by descending Code before the Id fallback.
		/// </summary>
		private void SetComparerListAll(ItemSortType sortType)
		{
			ClearComparerList();
			switch (sortType)
			{
				case ItemSortType.Lock:
					AddComparerList(ComparerLock);
					AddComparerList(ComparerNew);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.UnLock:
					AddComparerList(ComparerUnLock);
					AddComparerList(ComparerNew);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Old:
					AddComparerList(ComparerOld);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Normal:
				default:
					AddComparerList(ComparerNew);
					AddComparerList(ComparerCode);
					break;
			}
		}

		/// <summary>
		/// Each case puts its chosen key first and then the other equipment keys as tiebreakers.
		/// There is no default, so a sort type not named here leaves the list empty and Sort does
		/// nothing.
		/// </summary>
		private void SetComparerListEquip(ItemSortType sortType)
		{
			ClearComparerList();
			switch (sortType)
			{
				// New equipment first, then locked equipment, then tier, level, grade,
				// enhancement, smelt and slot.
				case ItemSortType.Equip_Fav:
					AddComparerList(ComparerIsNewEquip);
					AddComparerList(ComparerLock);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.EquipType:
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				// The chain starts with ComparerEquipTierLow, which puts lower tiers first.
				case ItemSortType.EquipTierHigh:
					AddComparerList(ComparerEquipTierLow);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				// Non-HonorFlag items come first, then non-Trinket items, so flags and trinkets
				// gather at the end. Equip_UnHonor below reverses both and puts them at the front.
				case ItemSortType.Equip_Honor:
					AddComparerList(ComparerEquipHonorFlagLow);
					AddComparerList(ComparerEquipTrinketLow);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Equip_UnHonor:
					AddComparerList(ComparerEquipHonorFlagHigh);
					AddComparerList(ComparerEquipTrinketHigh);
					AddComparerList(ComparerEquipSlotLow);
					AddComparerList(ComparerEquipTierLow);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.EquipGradeHigh:
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.EquipGradeLow:
					AddComparerList(ComparerEquipGradeLow);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.EquipEnhanceHigh:
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.EquipSlotHigh:
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.EquipLevelLow:
					AddComparerList(ComparerEquipLevelLow);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Normal:
					AddComparerList(ComparerNew);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Lock:
					AddComparerList(ComparerLock);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.UnLock:
					AddComparerList(ComparerUnLock);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Old:
					AddComparerList(ComparerOld);
					AddComparerList(ComparerEquipTierHigh);
					AddComparerList(ComparerEquipLevelHigh);
					AddComparerList(ComparerEquipGradeHigh);
					AddComparerList(ComparerEquipEnhanceHigh);
					AddComparerList(ComparerEquipSmeltHigh);
					AddComparerList(ComparerEquipSlotHigh);
					AddComparerList(ComparerCode);
					break;
			}
		}
		
		/// <summary>
		/// Most skill orders start with ComparerIsSkill or ComparerIsEnhance, which split
		/// Enhance-type skills from the rest before grade and school decide.
		/// </summary>
		private void SetComparerListSkill(ItemSortType sortType)
		{
			ClearComparerList();
			switch (sortType)
			{
				case ItemSortType.SkillGradeHigh:
					AddComparerList(ComparerIsSkill);
					AddComparerList(ComparerSkillGradeHigh);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.SkillGradeLow:
					AddComparerList(ComparerIsSkill);
					AddComparerList(ComparerSkillGradeLow);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Skill_EnhanceHigh:
					AddComparerList(ComparerIsEnhance);
					AddComparerList(ComparerSkillGradeHigh);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Skill_EnhanceLow:
					AddComparerList(ComparerIsEnhance);
					AddComparerList(ComparerSkillGradeLow);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.SkillSchool:
					AddComparerList(ComparerIsSkill);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerSkillGradeHigh);
					AddComparerList(ComparerSkillType);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.SkillType:
					AddComparerList(ComparerIsSkill);
					AddComparerList(ComparerSkillType);
					AddComparerList(ComparerSkillGradeHigh);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerCode);
					break;
				// This case and the next use ComparerIsSameSchool, which reads _targetSkillSchool,
				// so TargetSkillSchool must be set before this sort.
				case ItemSortType.SkillEnhanceSameSchool:
					AddComparerList(ComparerIsEnhance);
					AddComparerList(ComparerIsSameSchool);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerSkillGradeHigh);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Skill_EnhanceSchoolHigh:
					AddComparerList(ComparerIsEnhance);
					AddComparerList(ComparerSkillGradeHigh);
					AddComparerList(ComparerIsSameSchool);
					AddComparerList(ComparerSkillSchool);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Lock:
					AddComparerList(ComparerLock);
					AddComparerList(ComparerNew);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.UnLock:
					AddComparerList(ComparerUnLock);
					AddComparerList(ComparerNew);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Old:
					AddComparerList(ComparerOld);
					AddComparerList(ComparerCode);
					break;
				case ItemSortType.Normal:
				default:
					AddComparerList(ComparerNew);
					AddComparerList(ComparerCode);
					break;
			}
		}
		
		/// <summary>
		/// The switch adds at most two type-specific comparers. The three after it are appended in
		/// every case, so a sort type not named here still sorts by ItemType, Code and stack count.
		/// </summary>
		private void SetComparerListEtc(ItemSortType sortType)
		{
			ClearComparerList();
			switch (sortType)
			{
				case ItemSortType.Normal:
					AddComparerList(ComparerNew);
					break;
				case ItemSortType.Old:
					AddComparerList(ComparerOld);
					break;
				case ItemSortType.Dust:
					AddComparerList(ComparerDust);
					break;
				case ItemSortType.Etc_Crystal:
					AddComparerList(ComparerToken);
					break;
				case ItemSortType.Essence:
					AddComparerList(ComparerEssence);
					break;
				case ItemSortType.Enhancer:
					AddComparerList(ComparerEnhancer);
					break;
				case ItemSortType.Summons:
					AddComparerList(ComparerSummons);
					break;
				case ItemSortType.Boost:
					AddComparerList(ComparerBoost);
					break;
				case ItemSortType.Stamina:
					AddComparerList(ComparerStamina);
					break;
				// Luxury items come first; among the rest, Jewel items come next.
				case ItemSortType.Etc_Aura:
					AddComparerList(ComparerLuxury);
					AddComparerList(ComparerJewel);
					break;
				case ItemSortType.FortuneCoin:
					AddComparerList(ComparerFortuneCoin);
					break;
				case ItemSortType.FortuneEquip:
					AddComparerList(ComparerFortuneEquip);
					break;
				case ItemSortType.SoulStone:
					AddComparerList(ComparerSoulStone);
					AddComparerList(ComparerSoulPiece);
					break;
			}

			// Appended in every case: ascending ItemType, then descending Code, then larger
			// CurStack first.
			AddComparerList(ComparerEtcType);
			AddComparerList(ComparerCode);
			AddComparerList(ComparerCountHigh);
		}

		/// <summary>
		/// Every equipment comparer follows this pattern. It returns 1 when a isn't an EquipItem
		/// and -1 when only b isn't. Here, higher EquipValue comes first, and equal values defer to
		/// the next comparer.
		/// </summary>
		private int ComparerEquipScoreHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipValue > equipB.EquipValue)
			{
				return -1;
			}
			if (equipA.EquipValue < equipB.EquipValue)
			{
				return 1;
			}
			return NextComparison(ComparerEquipScoreHigh, a, b);
		}
		
		/// <summary>
		/// Higher EquipGrade first.
		/// </summary>
		private int ComparerEquipGradeHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipGrade > equipB.EquipGrade)
			{
				return -1;
			}
			if (equipA.EquipGrade < equipB.EquipGrade)
			{
				return 1;
			}
			return NextComparison(ComparerEquipGradeHigh, a, b);
		}
		
		/// <summary>
		/// Lower EquipGrade first, the mirror of ComparerEquipGradeHigh.
		/// </summary>
		private int ComparerEquipGradeLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipGrade < equipB.EquipGrade)
			{
				return -1;
			}
			if (equipA.EquipGrade > equipB.EquipGrade)
			{
				return 1;
			}
			return NextComparison(ComparerEquipGradeLow, a, b);
		}
		
		/// <summary>
		/// Orders by ascending EquipType value, so the slot with the smaller enum value comes
		/// first.
		/// </summary>
		private int ComparerEquipSlotHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType < equipB.EquipType)
			{
				return -1;
			}
			if (equipA.EquipType > equipB.EquipType)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSlotHigh, a, b);
		}
		
		/// <summary>
		/// Orders by descending EquipType value.
		/// </summary>
		private int ComparerEquipSlotLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType > equipB.EquipType)
			{
				return -1;
			}
			if (equipA.EquipType < equipB.EquipType)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSlotLow, a, b);
		}

		/// <summary>
		/// HonorFlag items go before all other slots. Two HonorFlags, or two other slots, tie here
		/// and defer.
		/// </summary>
		private int ComparerEquipHonorFlagHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.HonorFlag && equipB.EquipType != EquipType.HonorFlag)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.HonorFlag && equipB.EquipType == EquipType.HonorFlag)
			{
				return 1;
			}
			return NextComparison(ComparerEquipHonorFlagHigh, a, b);
		}
		
		/// <summary>
		/// HonorFlag items go after all other slots.
		/// </summary>
		private int ComparerEquipHonorFlagLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.HonorFlag && equipB.EquipType == EquipType.HonorFlag)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.HonorFlag && equipB.EquipType != EquipType.HonorFlag)
			{
				return 1;
			}
			return NextComparison(ComparerEquipHonorFlagLow, a, b);
		}

		/// <summary>
		/// Trinket items go before all other slots.
		/// </summary>
		private int ComparerEquipTrinketHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.Trinket && equipB.EquipType != EquipType.Trinket)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.Trinket && equipB.EquipType == EquipType.Trinket)
			{
				return 1;
			}
			return NextComparison(ComparerEquipTrinketHigh, a, b);
		}
		
		/// <summary>
		/// Trinket items go after all other slots.
		/// </summary>
		private int ComparerEquipTrinketLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.Trinket && equipB.EquipType == EquipType.Trinket)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.Trinket && equipB.EquipType != EquipType.Trinket)
			{
				return 1;
			}
			return NextComparison(ComparerEquipTrinketLow, a, b);
		}

		/// <summary>
		/// Weapon items go first. The armor, cloak and trinket comparers below do the same for
		/// their own slot.
		/// </summary>
		private int ComparerEquipSlotWeapon(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.Weapon && equipB.EquipType != EquipType.Weapon)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.Weapon && equipB.EquipType == EquipType.Weapon)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSlotWeapon, a, b);
		}
		
		private int ComparerEquipSlotArmor(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.Armor && equipB.EquipType != EquipType.Armor)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.Armor && equipB.EquipType == EquipType.Armor)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSlotArmor, a, b);
		}
		
		private int ComparerEquipSlotCloak(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.Cloak && equipB.EquipType != EquipType.Cloak)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.Cloak && equipB.EquipType == EquipType.Cloak)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSlotCloak, a, b);
		}
		
		private int ComparerEquipSlotTrinket(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipType == EquipType.Trinket && equipB.EquipType != EquipType.Trinket)
			{
				return -1;
			}
			if (equipA.EquipType != EquipType.Trinket && equipB.EquipType == EquipType.Trinket)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSlotTrinket, a, b);
		}
		
		/// <summary>
		/// Higher EquipLevel first.
		/// </summary>
		private int ComparerEquipLevelHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipLevel > equipB.EquipLevel)
			{
				return -1;
			}
			if (equipA.EquipLevel < equipB.EquipLevel)
			{
				return 1;
			}
			return NextComparison(ComparerEquipLevelHigh, a, b);
		}
		
		/// <summary>
		/// Lower EquipLevel first.
		/// </summary>
		private int ComparerEquipLevelLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipLevel < equipB.EquipLevel)
			{
				return -1;
			}
			if (equipA.EquipLevel > equipB.EquipLevel)
			{
				return 1;
			}
			return NextComparison(ComparerEquipLevelLow, a, b);
		}

		/// <summary>
		/// Higher IntensionCount first.
		/// </summary>
		private int ComparerEquipEnhanceHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.IntensionCount > equipB.IntensionCount)
			{
				return -1;
			}
			if (equipA.IntensionCount < equipB.IntensionCount)
			{
				return 1;
			}
			return NextComparison(ComparerEquipEnhanceHigh, a, b);
		}

		/// <summary>
		/// Equipment with IsNew set comes first.
		/// </summary>
		private int ComparerIsNewEquip(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.IsNew && !equipB.IsNew)
			{
				return -1;
			}
			if (!equipA.IsNew && equipB.IsNew)
			{
				return 1;
			}
			return NextComparison(ComparerIsNewEquip, a, b);
		}
		
		/// <summary>
		/// Higher EquipTier first.
		/// </summary>
		private int ComparerEquipTierHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipTier > equipB.EquipTier)
			{
				return -1;
			}
			if (equipA.EquipTier < equipB.EquipTier)
			{
				return 1;
			}
			return NextComparison(ComparerEquipTierHigh, a, b);
		}
		
		/// <summary>
		/// Lower EquipTier first.
		/// </summary>
		private int ComparerEquipTierLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.EquipTier < equipB.EquipTier)
			{
				return -1;
			}
			if (equipA.EquipTier > equipB.EquipTier)
			{
				return 1;
			}
			return NextComparison(ComparerEquipTierLow, a, b);
		}

		/// <summary>
		/// Higher SmeltCount first.
		/// </summary>
		private int ComparerEquipSmeltHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.SmeltCount > equipB.SmeltCount)
			{
				return -1;
			}
			if (equipA.SmeltCount < equipB.SmeltCount)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSmeltHigh, a, b);
		}
		
		/// <summary>
		/// Lower SmeltCount first.
		/// </summary>
		private int ComparerEquipSmeltLow(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (equipA.SmeltCount < equipB.SmeltCount)
			{
				return -1;
			}
			if (equipA.SmeltCount > equipB.SmeltCount)
			{
				return 1;
			}
			return NextComparison(ComparerEquipSmeltLow, a, b);
		}

		/// <summary>
		/// Generic comparers like this one accept any item type and only check for null: a null a
		/// is placed after b. Here, larger Ct comes first.
		/// </summary>
		private int ComparerNew(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.Ct > b.Ct)
			{
				return -1;
			}
			if (a.Ct < b.Ct)
			{
				return 1;
			}
			return NextComparison(ComparerNew, a, b);
		}
		
		/// <summary>
		/// Smaller Ct first, the reverse of ComparerNew.
		/// </summary>
		private int ComparerOld(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.Ct < b.Ct)
			{
				return -1;
			}
			if (a.Ct > b.Ct)
			{
				return 1;
			}
			return NextComparison(ComparerOld, a, b);
		}

		/// <summary>
		/// Locked items first.
		/// </summary>
		private int ComparerLock(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.IsLocked && !b.IsLocked)
			{
				return -1;
			}
			if (!a.IsLocked && b.IsLocked)
			{
				return 1;
			}
			return NextComparison(ComparerLock, a, b);
		}
		
		/// <summary>
		/// Unlocked items first.
		/// </summary>
		private int ComparerUnLock(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.IsLocked && !b.IsLocked)
			{
				return 1;
			}
			if (!a.IsLocked && b.IsLocked)
			{
				return -1;
			}
			return NextComparison(ComparerUnLock, a, b);
		}
		
		/// <summary>
		/// Larger CurStack first.
		/// </summary>
		private int ComparerCountHigh(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.CurStack > b.CurStack)
			{
				return -1;
			}
			if (a.CurStack < b.CurStack)
			{
				return 1;
			}
			return NextComparison(ComparerCountHigh, a, b);
		}
		
		/// <summary>
		/// Ascending ItemType value.
		/// </summary>
		private int ComparerEtcType(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType < b.ItemType)
			{
				return -1;
			}
			if (a.ItemType > b.ItemType)
			{
				return 1;
			}
			return NextComparison(ComparerEtcType, a, b);
		}
		
		/// <summary>
		/// Descending ItemType value.
		/// </summary>
		private int ComparerEtcTypeReverse(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType > b.ItemType)
			{
				return -1;
			}
			if (a.ItemType < b.ItemType)
			{
				return 1;
			}
			return NextComparison(ComparerEtcTypeReverse, a, b);
		}

		/// <summary>
		/// Among SkillItems, non-Enhance skill types come before Enhance ones. An item that isn't a
		/// SkillItem is placed after one that is.
		/// </summary>
		private int ComparerIsSkill(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SkillType != SkillType.Enhance && skillB.SkillType == SkillType.Enhance)
			{
				return -1;
			}
			if (skillA.SkillType == SkillType.Enhance && skillB.SkillType != SkillType.Enhance)
			{
				return 1;
			}
			return NextComparison(ComparerIsSkill, a, b);
		}
		
		/// <summary>
		/// Enhance-type skills come first.
		/// </summary>
		private int ComparerIsEnhance(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SkillType == SkillType.Enhance && skillB.SkillType != SkillType.Enhance)
			{
				return -1;
			}
			if (skillA.SkillType != SkillType.Enhance && skillB.SkillType == SkillType.Enhance)
			{
				return 1;
			}
			return NextComparison(ComparerIsEnhance, a, b);
		}
		
		/// <summary>
		/// Skills whose SchoolType equals _targetSkillSchool come first. All other schools tie with
		/// each other here and defer to the next comparer.
		/// </summary>
		private int ComparerIsSameSchool(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SchoolType == _targetSkillSchool && skillB.SchoolType != _targetSkillSchool)
			{
				return -1;
			}
			if (skillA.SchoolType != _targetSkillSchool && skillB.SchoolType == _targetSkillSchool)
			{
				return 1;
			}
			return NextComparison(ComparerIsSameSchool, a, b);
		}

		/// <summary>
		/// Higher SkillGrade first.
		/// </summary>
		private int ComparerSkillGradeHigh(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SkillGrade > skillB.SkillGrade)
			{
				return -1;
			}
			if (skillA.SkillGrade < skillB.SkillGrade)
			{
				return 1;
			}
			return NextComparison(ComparerSkillGradeHigh, a, b);
		}
		
		/// <summary>
		/// Lower SkillGrade first.
		/// </summary>
		private int ComparerSkillGradeLow(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SkillGrade < skillB.SkillGrade)
			{
				return -1;
			}
			if (skillA.SkillGrade > skillB.SkillGrade)
			{
				return 1;
			}
			return NextComparison(ComparerSkillGradeLow, a, b);
		}
		
		/// <summary>
		/// Ascending SchoolType value.
		/// </summary>
		private int ComparerSkillSchool(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SchoolType < skillB.SchoolType)
			{
				return -1;
			}
			if (skillA.SchoolType > skillB.SchoolType)
			{
				return 1;
			}
			return NextComparison(ComparerSkillSchool, a, b);
		}
		
		/// <summary>
		/// Ascending SkillType value.
		/// </summary>
		private int ComparerSkillType(IInventoryItem a, IInventoryItem b)
		{
			var skillA = a as SkillItem;
			var skillB = b as SkillItem;
			if (skillA == null)
			{
				return 1;
			}
			if (skillB == null)
			{
				return -1;
			}
			if (skillA.SkillType < skillB.SkillType)
			{
				return -1;
			}
			if (skillA.SkillType > skillB.SkillType)
			{
				return 1;
			}
			return NextComparison(ComparerSkillType, a, b);
		}

		/// <summary>
		/// Higher computed exp first. GetEquipEnhanceS2Exp runs again for each check, up to four
		/// calls per comparison, and each call does a spec lookup.
		/// </summary>
		private int ComparerEquipEnhanceS2ExpHigh(IInventoryItem a, IInventoryItem b)
		{
			var equipA = a as EquipItem;
			var equipB = b as EquipItem;
			if (equipA == null)
			{
				return 1;
			}
			if (equipB == null)
			{
				return -1;
			}
			if (GetEquipEnhanceS2Exp(equipA) > GetEquipEnhanceS2Exp(equipB))
			{
				return -1;
			}
			if (GetEquipEnhanceS2Exp(equipA) < GetEquipEnhanceS2Exp(equipB))
			{
				return 1;
			}
			return NextComparison(ComparerEquipEnhanceS2ExpHigh, a, b);
		}
		
		/// <summary>
		/// Higher Code first. It sits near the end of most chains, so different items get a fixed
		/// order before the Id fallback.
		/// </summary>
		private int ComparerCode(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.Code > b.Code)
			{
				return -1;
			}
			if (a.Code < b.Code)
			{
				return 1;
			}
			return NextComparison(ComparerCode, a, b);
		}
		
		/// <summary>
		/// Dust items first. Each type comparer below moves its own InventoryItemType to the front
		/// in the same way and leaves the rest tied.
		/// </summary>
		private int ComparerDust(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Dust && b.ItemType != InventoryItemType.Dust)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Dust && b.ItemType == InventoryItemType.Dust)
			{
				return 1;
			}
			return NextComparison(ComparerDust, a, b);
		}
		
		/// <summary>
		/// Token items first.
		/// </summary>
		private int ComparerToken(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Token && b.ItemType != InventoryItemType.Token)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Token && b.ItemType == InventoryItemType.Token)
			{
				return 1;
			}
			return NextComparison(ComparerToken, a, b);
		}
		
		/// <summary>
		/// Essence items first.
		/// </summary>
		private int ComparerEssence(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Essence && b.ItemType != InventoryItemType.Essence)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Essence && b.ItemType == InventoryItemType.Essence)
			{
				return 1;
			}
			return NextComparison(ComparerEssence, a, b);
		}
		
		/// <summary>
		/// Enhancer items first.
		/// </summary>
		private int ComparerEnhancer(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Enhancer && b.ItemType != InventoryItemType.Enhancer)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Enhancer && b.ItemType == InventoryItemType.Enhancer)
			{
				return 1;
			}
			return NextComparison(ComparerEnhancer, a, b);
		}
		
		/// <summary>
		/// Summons items first.
		/// </summary>
		private int ComparerSummons(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Summons && b.ItemType != InventoryItemType.Summons)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Summons && b.ItemType == InventoryItemType.Summons)
			{
				return 1;
			}
			return NextComparison(ComparerSummons, a, b);
		}
		
		/// <summary>
		/// Stamina items first.
		/// </summary>
		private int ComparerStamina(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Stamina && b.ItemType != InventoryItemType.Stamina)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Stamina && b.ItemType == InventoryItemType.Stamina)
			{
				return 1;
			}
			return NextComparison(ComparerStamina, a, b);
		}
		
		/// <summary>
		/// Jewel items first.
		/// </summary>
		private int ComparerJewel(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Jewel && b.ItemType != InventoryItemType.Jewel)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Jewel && b.ItemType == InventoryItemType.Jewel)
			{
				return 1;
			}
			return NextComparison(ComparerJewel, a, b);
		}
		
		/// <summary>
		/// Luxury items first.
		/// </summary>
		private int ComparerLuxury(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Luxury && b.ItemType != InventoryItemType.Luxury)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Luxury && b.ItemType == InventoryItemType.Luxury)
			{
				return 1;
			}
			return NextComparison(ComparerLuxury, a, b);
		}

		/// <summary>
		/// Boost items first.
		/// </summary>
		private int ComparerBoost(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.Boost && b.ItemType != InventoryItemType.Boost)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.Boost && b.ItemType == InventoryItemType.Boost)
			{
				return 1;
			}
			return NextComparison(ComparerBoost, a, b);
		}
		
		/// <summary>
		/// FortuneCoin items first.
		/// </summary>
		private int ComparerFortuneCoin(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.FortuneCoin && b.ItemType != InventoryItemType.FortuneCoin)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.FortuneCoin && b.ItemType == InventoryItemType.FortuneCoin)
			{
				return 1;
			}
			return NextComparison(ComparerFortuneCoin, a, b);
		}
		
		/// <summary>
		/// FortuneEquip items first.
		/// </summary>
		private int ComparerFortuneEquip(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.FortuneEquip && b.ItemType != InventoryItemType.FortuneEquip)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.FortuneEquip && b.ItemType == InventoryItemType.FortuneEquip)
			{
				return 1;
			}
			return NextComparison(ComparerFortuneEquip, a, b);
		}
		
		/// <summary>
		/// SoulStone items first.
		/// </summary>
		private int ComparerSoulStone(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.SoulStone && b.ItemType != InventoryItemType.SoulStone)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.SoulStone && b.ItemType == InventoryItemType.SoulStone)
			{
				return 1;
			}
			return NextComparison(ComparerSoulStone, a, b);
		}
		
		/// <summary>
		/// SoulPiece items first.
		/// </summary>
		private int ComparerSoulPiece(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			if (a.ItemType == InventoryItemType.SoulPiece && b.ItemType != InventoryItemType.SoulPiece)
			{
				return -1;
			}
			if (a.ItemType != InventoryItemType.SoulPiece && b.ItemType == InventoryItemType.SoulPiece)
			{
				return 1;
			}
			return NextComparison(ComparerSoulPiece, a, b);
		}
		
		/// <summary>
		/// End of every chain. It compares Id strings with string.Compare, which is
		/// culture-sensitive and puts a null Id before a non-null one. It never calls
		/// NextComparison, so the recursion stops here.
		/// </summary>
		private int ComparerFinal(IInventoryItem a, IInventoryItem b)
		{
			if (a == null)
			{
				return 1;
			}
			if (b == null)
			{
				return -1;
			}
			return string.Compare(a.Id, b.Id);
		}
		
		/// <summary>
		/// Finds the comparer after the given one in the map and runs it on the same pair. With no
		/// successor, ComparerFinal decides. Each tie adds one nested call, so the depth is at most
		/// the chain length plus one.
		/// </summary>
		private int NextComparison(Comparison<IInventoryItem> comparer, IInventoryItem a, IInventoryItem b)
		{
			var nexComparer = GetNexComparer(comparer);
			if (nexComparer != null)
			{
				return nexComparer(a, b);
			}
			return ComparerFinal(a, b);
		}
		
		/// <summary>
		/// Empties the list in place so the same instance is reused across sorts.
		/// </summary>
		private void ClearComparerList()
		{
			if (_comparerList == null)
			{
				return;
			}
			_comparerList.Clear();
		}
		
		/// <summary>
		/// Looks up by delegate equality. A comparer that isn't in the current list, or is the last
		/// one in it, returns null.
		/// </summary>
		private Comparison<IInventoryItem> GetNexComparer(Comparison<IInventoryItem> comparer)
		{
			if (_comparerOrderMapDict == null)
			{
				return null;
			}
			if (_comparerOrderMapDict.ContainsKey(comparer))
			{
				return _comparerOrderMapDict[comparer];
			}
			return null;
		}
	}
}
