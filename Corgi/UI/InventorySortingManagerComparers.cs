using System;
using System.Collections.Generic;
using Corgi.GameLogic;
namespace Corgi.UI
{
	public partial class InventorySortingManager : Singleton<InventorySortingManager>
	{
		/// <summary>
		/// Appends a comparer to the end of the chain; the order of the calls is the priority order.
		/// </summary>
		private void AddComparerList(Comparison<IInventoryItem> comparer)
		{
			if (_comparerList == null)
			{
				return;
			}
			_comparerList.Add(comparer);
		}
	}
}
