/*
 * Guide condition met when the player holds the item code given as its single positive integer
 * parameter, either as an inventory stack or as a relic stack.
 */
using System.Collections.Generic;

namespace Corgi.UI
{
/// <summary>
/// Guide condition have inventory item code.
/// </summary>
public class GuideConditionHaveInventoryItemCode : GuideCondition
{
	protected long _itemCode = -1;
	
	// Get, Set -------------------
	public long ItemCode
	{
		get { return _itemCode; }
	}
	
	public override string Param
	{
		get
		{
			return "itemCode : " + _itemCode;
		}
	}

	#region System Implementation
	public override bool Parse(GuideConditionType guideConditionType, List<string> paramList)
	{
		// Exactly one entry, parsed as a whole number above zero, is required; otherwise Parse
		// returns false.
		if (paramList.Count != 1)
		{
			return false;
		}

		if (long.TryParse(paramList[0], out _itemCode) == false)
		{
			return false;
		}
		
		if (_itemCode <= 0)
		{
			return false;
		}

		return base.Parse(guideConditionType, paramList);
	}

	public override bool IsSatisfying()
	{
		if (Singleton<Corgi.GameLogic.Player>.Instance.GetInventoryItemStack(_itemCode) > 0)
		{
			return true;
		}
		
		// Reached only when the inventory stack count is zero or less, so a relic stack with the
		// same code is enough on its own.
		if (Singleton<Corgi.GameLogic.Player>.Instance.GetRelicStackCode(_itemCode) > 0)
		{
			
		return true;
			
		}

		return false;
	}
	#endregion
}
}
