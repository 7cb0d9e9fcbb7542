/*
 * Ranking requests, each posting to its own rank or guild endpoint with range bounds and filters.
 * Only the top ranker and dungeon rank list requests copy part of the response into a property;
 * the rest leave reading the response to the callback. Rank ranges are sent as "min" and "max"
 * fields taken straight from the arguments.
 */
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.Protocol
{
public class RankGetTopRanker : CorgiRequest
{
	/// <summary>
	/// Holds the "ranker" value of the result once PostProcess has run, and null before that.
	/// </summary>
	private JSONObject _topRanker;

	public RankGetTopRanker(long dungeonGroupCode, bool isCurrent, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getTopRanker";
		Params.AddField("dungeonGroupCode", dungeonGroupCode);
		// The flag chooses the state string: true sends "current" and false sends "finished".
		Params.AddField("state", isCurrent?"current":"finished");
		validateParams(Params);
	}

	public JSONObject TopRanker
	{
		get {return _topRanker;}
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;
		JSONObject result = response["result"];

		_topRanker = result["ranker"];
	}
}

/// <summary>
/// Sends no fields of its own and keeps the whole result object.
/// </summary>
public class RankGetRankDungeonList : CorgiRequest
{
	private JSONObject _dungeonRanks;
	public RankGetRankDungeonList(string nickname, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getRankDungeonList";
		validateParams(Params);
	}

	public JSONObject DungeonRanks
	{
		get {return _dungeonRanks;}
	}

	/// <summary>
	/// The whole result object is stored, not one field of it, so callers read the dungeon ranks
	/// from its top level.
	/// </summary>
	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
		JSONObject response = req.Response;
		JSONObject result = response["result"];
		
		_dungeonRanks = result;
	}
}

/// <summary>
/// Sends dungeon code, rank type, range and state. Its PostProcess does nothing beyond the base
/// handling.
/// </summary>
public class RankGetRankList : CorgiRequest
{
	public RankGetRankList(string nickname, string dungeonCode, string rankType, int minRank, int maxRank, string state, CorgiRequestCallback callback)
	: base(callback)
	{
		Url = "/rank/getRankList";
		Params.AddField("dungeonCode", dungeonCode);
		Params.AddField("rankType", rankType);
		Params.AddField("min", minRank);
		Params.AddField("max", maxRank);
		Params.AddField("state", state);
		validateParams(Params);
	}

    protected override void PostProcess(CorgiRequest req)
    {
        base.PostProcess(req);
	}
}

/// <summary>
/// Abyss ranks in the min–max range. The request below posts the same fields to the previous-list
/// endpoint.
/// </summary>
public class RankGetAbyssRankList : CorgiRequest
{
	public RankGetAbyssRankList(int minRank, int maxRank, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getAbyssRankList";
		Params.AddField("min", minRank);
		Params.AddField("max", maxRank);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
	}
}

public class RankGetAbyssPreviousRankList : CorgiRequest
{
	public RankGetAbyssPreviousRankList(int minRank, int maxRank, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getAbyssPreviousRankList";
		Params.AddField("min", minRank);
		Params.AddField("max", maxRank);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
	}
}

/// <summary>
/// Weekly ranks for one ranking code within min–max. The request below posts the same fields to the
/// previous weekly endpoint.
/// </summary>
public class RankGetWeeklyRankList : CorgiRequest
{
	public RankGetWeeklyRankList(long rankingCode, int minRank, int maxRank, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getWeeklyRankList";
		Params.AddField("rankingCode", rankingCode);
		Params.AddField("min", minRank);
		Params.AddField("max", maxRank);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
	}

}

public class RankGetWeeklyPreviousRankList : CorgiRequest
{
	public RankGetWeeklyPreviousRankList(long rankingCode, int minRank, int maxRank, CorgiRequestCallback callback)
		: base(callback)
	{
		Url = "/rank/getPreviousWeeklyRankList";
		Params.AddField("rankingCode", rankingCode);
		Params.AddField("min", minRank);
		Params.AddField("max", maxRank);
		validateParams(Params);
	}

	protected override void PostProcess(CorgiRequest req)
	{
		base.PostProcess(req);
	}
}

/// <summary>
/// Guild ranking range request with no response handling of its own.
/// </summary>
public class GuildRankingList : CorgiRequest
{
	public GuildRankingList(int min, int max, CorgiRequestCallback callback) : base(callback)
	{
		Url = "/guild/rankingList";
		Params.AddField("min", min);
		Params.AddField("max", max);
		validateParams(Params);
	}
}

}
