/*
 * Sends an unlock request for one inventory item, identified by id and type, and passes the
 * returned itemChanges through ApiPostProcessor.UpdateItemChanges so inventory badges follow.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class InventoryItemUnLock : CorgiRequest
{
	private ItemChanges _itemChanges;

	public InventoryItemUnLock(string itemId, string itemType, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/inventory/unlock";

		Params.AddField( "itemId", itemId);
		Params.AddField( "itemType", itemType);
		validateParams(Params);
	}

	/// <summary>
	/// Null until PostProcess has handled the response.
	/// </summary>
	public ItemChanges ItemChanges
	{
		get {return _itemChanges;}
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;

		JSONObject itemChanges = CorgiJson.ParseObject(response["result"], "itemChanges");
		_itemChanges = ApiPostProcessor.UpdateItemChanges(itemChanges);
	}
}

}
