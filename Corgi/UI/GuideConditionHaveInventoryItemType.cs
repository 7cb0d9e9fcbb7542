/*
 * Guide condition met when the player owns something of a named kind: an InventoryItemType, relics
 * through their own stack count, or an EquipType when the name is not an inventory item type.
 * Parse decides which of these lookups IsSatisfying uses.
 */
using System;
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide condition have inventory item type.
/// </summary>
public class GuideConditionHaveInventoryItemType : GuideCondition
{
	/// <summary>
	/// The cast value 99 marks that no inventory item type was matched; together with
	/// _useAsEquipType it selects the equip-type branch.
	/// </summary>
	protected InventoryItemType _itemType = (InventoryItemType)99;
	protected EquipType _equipType;
	protected bool _useAsEquipType;
	
	public override string Param
	{
		get
		{
			return "itemType : " + _itemType;
		}
	}

	#region System Implementation
	public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
	{
		if (paramList != null && paramList.Count == 1)
		{
			try
			{
				_itemType = (InventoryItemType)Enum.Parse(typeof(InventoryItemType), paramList[0]);
			}
			catch (ArgumentException)
			{
				_itemType = (InventoryItemType) 99;
			}
			// Enum.Parse also accepts numeric strings. The inventory type is kept only when the
			// parameter equals, ignoring case, the parsed value's ToString. For example, "Relic"
			// is kept, while other input is retried as an EquipType name.
			if (paramList[0].ToLower() != _itemType.ToString().ToLower())
			{
				_itemType = (InventoryItemType) 99;
				_equipType = (EquipType) Enum.Parse(typeof(EquipType), paramList[0]);
				if (paramList[0].ToLower() == _equipType.ToString().ToLower())
				{
					_useAsEquipType = true;
				}
				else
				{
					_useAsEquipType = false;
					return false;
				}
			}
		}
		else
		{
			return false;
		}

		return base.Parse(guideConditionType, paramList);
	}

	public override bool IsSatisfying()
	{
		// The equip-type lookup runs only when Parse switched to it. Otherwise relics or the given
		// item type are counted by stack, and a count above zero meets the condition.
		if (_itemType == (InventoryItemType)99 && _useAsEquipType)
		{
			return Singleton<Corgi.GameLogic.Player>.Instance.FindInventoryEquipItemType(_equipType);
		}
		else if (_itemType == InventoryItemType.Relic)
		{
			return (Singleton<Corgi.GameLogic.Player>.Instance.GetRelicStack() <= 0) ? false : true;
		}

		return (Singleton<Corgi.GameLogic.Player>.Instance.GetInventoryItemStackType(_itemType) <= 0) ? false : true;
	}
	#endregion
}
}
