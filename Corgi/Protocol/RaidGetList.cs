/*
 * Two requests for the raid list of one raid type, both loading the result into RaidManager. One
 * is a plain request, and the other is built on CorgiRequestIgnoreError. The second checks each
 * step and returns quietly when the response, its raidList or its bossRaidList is missing. The
 * first parses straight through.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class RaidGetList : CorgiRequest
{
	/// <summary>
	/// Stored so PostProcess can hand it to RaidManager with the lists.
	/// </summary>
	public string _raidType;

	public RaidGetList(string raidType, CorgiRequestCallback callback = null)
		: base(callback)
	{
		Url = "raid/list";
		_raidType = raidType;

		Params.AddField("raidType", raidType);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);

		JSONObject response = req.Response;
		JSONObject raidList = CorgiJson.ParseObject(response["result"], "raidList");
		JSONObject bossRaidList = CorgiJson.ParseObject(response["result"], "bossRaidList");
		RaidManager.Instance.LoadRaidList(raidList, bossRaidList, _raidType);
		// The whole result object is passed as well, and RaidManager reads the boss raid info from
		// it.
		RaidManager.Instance.LoadBossRaidInfo(response["result"]);
	}
}

public class RaidGetList_Background : CorgiRequestIgnoreError
{
	public string _raidType;

	public RaidGetList_Background(string raidType, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "raid/list";
		_raidType = raidType;

		Params.AddField("raidType", raidType);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);

		JSONObject response = req.Response;
        // Each early return leaves RaidManager's earlier lists untouched.
        if (null == response)
            return;

        if (CorgiJson.IsValid(response["result"], "raidList") == false)
            return;

		JSONObject raidList = CorgiJson.ParseObject(response["result"], "raidList");
        if (null == raidList)
            return;

		JSONObject bossRaidList = CorgiJson.ParseObject(response["result"], "bossRaidList");
        if (null == bossRaidList)
            return;

		RaidManager.Instance.LoadRaidList(raidList, bossRaidList, _raidType);
		RaidManager.Instance.LoadBossRaidInfo(response["result"]);
	}
}
}
